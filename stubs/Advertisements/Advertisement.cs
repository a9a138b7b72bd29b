// Stand-in for Unity Ads' Advertisement: always ready; a shown ad finishes on the next frame, one at a time.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isShowing { get; private set; }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        // A shown ad covers the screen until it ends: a second show meanwhile plays nothing.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (isShowing)
            {
                return;
            }
            isShowing = true;
            float shownAt = Time.time;
            Action finish = null;
            finish = () =>
            {
                if (Time.time == shownAt)
                {
                    return;
                }
                Engine.FrameEnd -= finish;
                isShowing = false;
                showOptions.resultCallback(ShowResult.Finished);
            };
            Engine.FrameEnd += finish;
        }
    }
}
