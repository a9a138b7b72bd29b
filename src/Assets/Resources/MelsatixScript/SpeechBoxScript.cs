/*
 * Shows a speech bubble above an actor with a work or rest icon. SetIcon_time shows a job-kind
 * icon for a number of seconds. While that timer runs, SetWork and SetRest update the flag but
 * leave the icon alone. When the timer runs out, Update restores the work or rest icon.
 */
using UnityEngine;

public class SpeechBoxScript : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranBox;
    public Transform tranFlip;
    public SpriteRenderer sprIcon;

    [Header("Icon")]
    public Sprite sprWork;
    public Sprite sprRest;

    [Header("State")]
    public bool isWork;
    public float iconTime;

    private void Update()
    {
        if (iconTime > 0)
        {
            iconTime -= Time.deltaTime;
            if (iconTime <= 0)
            {
                // Runs once, on the frame the timer crosses zero; for example, 0.02 left with a
                // 0.03 s frame gives -0.01.
                ShowStateIcon();
            }
        }
    }

    public void Open()
    {
        ShowStateIcon();
        tranBox.gameObject.SetActive(true);
    }

    public void Close()
    {
        tranBox.gameObject.SetActive(false);
    }

    public void SeeLeft()
    {
        tranFlip.localScale = new Vector3(1, 1, 1);
    }

    public void SeeRight()
    {
        // A negative x scale mirrors the bubble to face the other way.
        tranFlip.localScale = new Vector3(-1, 1, 1);
    }

    public void SetWork()
    {
        isWork = true;
        ShowStateIcon();
    }

    public void SetRest()
    {
        isWork = false;
        ShowStateIcon();
    }

    public void SetIcon_time(int _id, float _time)
    {
        sprIcon.sprite = IconLoader.GetWorkingType(_id);
        iconTime = _time;
    }

    private void ShowStateIcon()
    {
        if (iconTime <= 0)
        {
            sprIcon.sprite = isWork ? sprWork : sprRest;
        }
    }
}
