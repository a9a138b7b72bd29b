/*
 * Shows the online ranking. One second after Show, the player's score is uploaded, then the world
 * list is downloaded and built into one row per entry. The view scrolls to the player's row and
 * highlights it. If the player is not in the list, or showSelfRank is set, the player's own rank
 * is fetched into a separate box. The calls chain as UpdateScore, LoadRankTable, LoadWorldScore,
 * InitRankTable and LoadSelfScore. Each request keeps a coroutine field and a WWW field, so its
 * Stop method can cancel it and dispose of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Ranking2DUI : MonoBehaviour {

    [Header("Layer")]
    public Transform tranMain;
    public RectTransform tranChild;

    [Header("UI")]
    public Button               btnExit;
    public Button               btnBG;
    public Image                imgLoading;
    public MainFont             txtTitle;

    [Header("ScrollView")]
    public ScrollRect           scrollRect;
    public Transform            tranList;

    [Header("SelfScoreBox")]
    public Transform            tranSelfScoreBox;
    public RankBoxObj           selfRankBox;

    [Header("Setting")]
    public bool                 showSelfRank;

    [Header("State")]
    public List<RankBoxObj>     rankObjs;

    [Header("RowObj")]
    public GameObject rowObj;


    IEnumerator ienumUploadScore;
    IEnumerator ienumLoadSelfRank;
    IEnumerator ienumLoadWorldRank;


    /// <summary>
    /// Kept as fields so that the matching Stop method can dispose of a request that is still in
    /// flight.
    /// </summary>
    WWW wwwUpdateScore, wwwLoadSelfScore, wwwLoadWorldScore;

    #region ==================== System ====================
    void Start() {

    }

   
    #endregion 

    #region ==================== Button ====================
    /// <summary>
    /// Only the background and exit buttons act. Other buttons are just recorded as selected.
    /// </summary>
    public void ButtonClick(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);

        if (_btn == btnBG || _btn == btnExit) {
            SoundController.Instance().PlayButtonSound3();
            HoldRankingBox();
        }
    }
    #endregion

    #region ==================== Init ====================
    public void Init() {
        txtTitle.SetText(GameText.getInstance().GetOther(30));
    }

    /// <summary>
    /// Hides the self box, shows the spinner and clears old rows before the delayed upload, so
    /// stale data never shows.
    /// </summary>
    public void Show() {
        tranMain.gameObject.SetActive(true);

        InitSelfScore(false);
        ShowLoadingIcon(true);
        ClearRankingTable();

        StartCoroutine(IEnumStartPage());

        PlayShowAnimation();
    }

    /// <summary>
    /// Stops every coroutine and disposes of any open request. The panel is deactivated only when
    /// the closing animation finishes and calls Hold.
    /// </summary>
    public void HoldRankingBox() {
        StopAllCoroutines();
        StopUpdateScore();
        StopLoadSelfScore();
        StopLoadWorldScore();

        PlayHoldAnimation();

    }

    public void Hold() {
        tranMain.gameObject.SetActive(false);

        ShowLoadingIcon(false);
        ClearRankingTable();
    }

    public void LoadRankTable() {
        LoadWorldScore();
    }

    public void ClearRankingTable() {
        if (rankObjs != null) {
            for (int i = 0; i < rankObjs.Count; i++) {
                Destroy(rankObjs[i].gameObject);
            }
        }
        rankObjs = new List<RankBoxObj>();
    }

    /// <summary>
    /// Rows are separated by '|', and each whole row string goes to RankBoxObj.Init together with
    /// its index. An empty reply still yields one row, built from an empty string.
    /// </summary>
    public void InitRankTable(string _dataList) {
        ClearRankingTable();

        string uid      = StaticHelper.GetUID();
        bool selfInList = false;
        int selfIndex   = 0;

        string[] rows   = _dataList.Split('|');
        
        for (int i = 0; i < rows.Length; i++) {
            GameObject  go  = Instantiate(rowObj, Vector3.zero, Quaternion.identity);
            go.name         = String.Format("RankBox_{0}", i);

            go.transform.SetParent(tranList);
            go.transform.localScale         = Vector3.one;

            RankBoxObj obj  = go.GetComponent<RankBoxObj>();
            obj.Init(i, rows[i]);

            // The player's row is found by UID match. If several rows match, the last one wins.
            if (obj.uid == uid) {
                selfInList      = true;
                selfIndex       = i;
            }

            rankObjs.Add(obj);
        }

        if (selfInList) {
            SetScrollViewPoint(selfIndex);
            rankObjs[selfIndex].SetSelfBoxState();
        }


        // The separate self-rank request happens only when the player's own row is missing or
        // showSelfRank is on.
        if (!selfInList || showSelfRank) {
            LoadSelfScore();
        }

        ShowLoadingIcon(false);
    }

    /// <summary>
    /// Showing the self box moves the list panel up 30 units to make room. The box is initialised
    /// with index −1 rather than a list position.
    /// </summary>
    public void InitSelfScore(bool _show, string _dataList="") {
        if (_show) {
            tranChild.anchoredPosition      = new Vector2(0, 30);
            tranSelfScoreBox.gameObject.SetActive(true);

            selfRankBox.Init(-1, _dataList);
        } else {
            tranChild.anchoredPosition      = new Vector2(0, 0);
            tranSelfScoreBox.gameObject.SetActive(false);
        }

        
    }

    public void ShowLoadingIcon(bool _show) {
        imgLoading.gameObject.SetActive(_show);
    }

    #endregion

    #region ==================== ScrollView ====================
    /// <summary>
    /// Aims two rows above the player, using the formula 1 − rIndex / (count − 5), clamped to [0,
    /// 1]. For example, 25 rows with the player at index 12 give rIndex 10 and a position of 1 −
    /// 10/20 = 0.5. ForceUpdateCanvases first brings layout up to date.
    /// </summary>
    public void SetScrollViewPoint(int _index) {
        Canvas.ForceUpdateCanvases();
        int rIndex          = _index - 2;
        if (rIndex < 0) { rIndex = 0; }

        float rValue        = 1 - (rIndex * (1.0f/(rankObjs.Count - 5)));
        rValue              = Mathf.Max(Mathf.Min(1, rValue), 0);

        scrollRect.verticalNormalizedPosition   = rValue;
    }

    public void PrintScrollViewVertical() {
    }
    #endregion


    #region ==================== Update ====================
    /// <summary>
    /// Waits one second after opening before the upload starts.
    /// </summary>
    IEnumerator IEnumStartPage() {
        yield return new WaitForSeconds(1.0f);
        UpdateScore();
    }

    public void UpdateScore() {
        StopUpdateScore();

        ienumUploadScore        = IEnumUpdateScore();
        StartCoroutine(ienumUploadScore);
    }

    public void StopUpdateScore(){
        if (ienumUploadScore != null) {
            StopCoroutine(ienumUploadScore);
            ienumUploadScore    = null;
        }

        if (wwwUpdateScore != null) {
            wwwUpdateScore.Dispose();
        }
    }

    /// <summary>
    /// Names that are empty, "-1" or "NULL" in any letter case skip the upload and go straight to
    /// loading the list. The score is sent with one decimal, so 1234.56 becomes "1234.6".
    /// </summary>
    IEnumerator IEnumUpdateScore() {
        string _userid      = StaticHelper.GetUID();
        int _level          = StaticHelper.GetIslandLevel();
        double _betaScore   = StaticHelper.GetIslandInCome();
        string _userName    = StaticHelper.GetIslandName();

		if (_userName==string.Empty || _userName==string.Empty || _userName=="-1" || _userName.ToUpper()=="NULL"){
			LoadRankTable();
			yield break;
		}

        WWWForm form        = new WWWForm();
        form.AddField("UserID", _userid);
        form.AddField("Level", _level);
        form.AddField("Score", String.Format("{0:0.0}", _betaScore));
        form.AddField("UserName", _userName);

        wwwUpdateScore      = new WWW("http://" + GameConfig.SERVER_IP + "/updatescore.php", form); 
        yield return wwwUpdateScore;
        
        // A network error still loads the world list, so the ranking shows even when the upload
        // fails.
        if (wwwUpdateScore.error != null){
            StaticHelper.DebugLog(wwwUpdateScore.error);
            LoadRankTable();
            yield break;
        }

        if (wwwUpdateScore.isDone){
            string replyText    = wwwUpdateScore.text.Trim();
            // Each server reply code is only logged. The world list is loaded whatever the reply.
            if (replyText == GameConfig.WWW_RETURN_LIMITCHAR) {
                Debug.Log("ERROR-Limit char");
            }else if (replyText == GameConfig.WWW_RETURN_REPEATNAME) {
                Debug.Log("ERROR-Repeat name");
            }else if (replyText == GameConfig.WWW_RETURN_FAIL) {
                Debug.Log("ERROR-Fail");
            }else if (replyText == GameConfig.WWW_RETURN_SUCCESS) {
                StaticHelper.DebugLog("SUCCESS UPDATE SCORE...");
            }

            LoadRankTable();
        }
        
        yield return null;
    }

    public void LoadSelfScore () {
        StopLoadSelfScore();
        ienumLoadSelfRank       = IEnumLoadSelfScoreRank();
        StartCoroutine(ienumLoadSelfRank);
    }

    public void StopLoadSelfScore(){
        if (ienumLoadSelfRank != null) {
            StopCoroutine(ienumLoadSelfRank);
            ienumLoadSelfRank   = null;
        }

        if (wwwLoadSelfScore != null) {
            wwwLoadSelfScore.Dispose();
        }
    }

    /// <summary>
    /// Posts only the UserID and passes the trimmed reply to InitSelfScore. On an error the self
    /// box stays hidden.
    /// </summary>
    IEnumerator IEnumLoadSelfScoreRank () {
        string _userid      = StaticHelper.GetUID();

        WWWForm form        = new WWWForm();
        form.AddField("UserID", _userid);

        wwwLoadSelfScore    = new WWW("http://" + GameConfig.SERVER_IP + "/loadselfscorerank.php", form); 
        yield return wwwLoadSelfScore;
        if (wwwLoadSelfScore.error != null) { 
            StaticHelper.DebugLog(wwwLoadSelfScore.error);
            yield break;
        }

        if (wwwLoadSelfScore.isDone) {
            InitSelfScore(true, wwwLoadSelfScore.text.Trim());
        }
        yield return null;
    }

    public void LoadWorldScore () {
        StopLoadWorldScore();
        ienumLoadWorldRank      = IEnumLoadWorldScoreRank();
        StartCoroutine(ienumLoadWorldRank);
    }

    public void StopLoadWorldScore(){
        if (ienumLoadWorldRank != null) {
            StopCoroutine(ienumLoadWorldRank);
            ienumLoadWorldRank  = null;
        }

        if (wwwLoadWorldScore != null) {
            wwwLoadWorldScore.Dispose();
        }
    }

    /// <summary>
    /// A plain request with no form. On an error the spinner is hidden and the table stays empty.
    /// </summary>
    IEnumerator IEnumLoadWorldScoreRank () {
        wwwLoadWorldScore                       = new WWW("http://" + GameConfig.SERVER_IP + "/loadscorerank.php"); 
        yield return wwwLoadWorldScore;
        if (wwwLoadWorldScore.error != null) { 
            StaticHelper.DebugLog(wwwLoadWorldScore.error);
            ShowLoadingIcon(false);
            yield break;
        }

        if (wwwLoadWorldScore.isDone) { 
            StaticHelper.DebugLog("SUCCESS LOAD SCORE...");
            InitRankTable(wwwLoadWorldScore.text.Trim());

        }
        yield return null;
    }


    #endregion

    #region ==================== Animation ====================
    public void PlayShowAnimation() {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.transform.localScale      = new Vector3(0.9f, 0.9f, 0.9f);
        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
            LeanTween.scale(tranChild.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
        });
    }

    /// <summary>
    /// Starts from scale 1.0, bounces to 1.1 and back, then calls Hold, which deactivates the panel
    /// and destroys its rows.
    /// </summary>
    public void PlayHoldAnimation() {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.transform.localScale      = new Vector3(1.0f, 1.0f, 1.0f);
        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
            LeanTween.scale(tranChild.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.1f).setOnComplete(() => {
                Hold();
            });
        });
    }



    #endregion

}
