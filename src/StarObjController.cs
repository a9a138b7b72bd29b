/*
 * Shows a level-up effect over a floor box: a star burst, a scaling level box, a turning title and
 * the level number built from digit sprites. InitFloorBox must come first, because it stores the
 * FloorBox that Delete later calls UpdateOrderLayer on, sets the level and raises the building's
 * sorting order to 1000. PlayAnim starts an auto-close that hides the stars after 2 s and deletes
 * everything 3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class StarObjController : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranStar;
    public Transform tranLevelBox;
    public Transform tranTitle;

    [Header("UI")]
    public TextMeshPro txtLevelUp;
    public TextMeshPro txtLevel;

    [Header("Star")]
    public List<StarObj> stars;
    public List<Sprite> sprites;

    [Header("Level")]
    public Transform tranLevel;
    public Transform tranLevelLayer;
    public Transform levelObj;
    public List<SpriteRenderer> levelObjs;

    /// <summary>
    /// Set by InitFloorBox and used by Delete to restore the building's order layer.
    /// </summary>
    FloorBox floorBox;
    /// <summary>
    /// Horizontal spacing, in local units, between the digit sprites of the level number.
    /// </summary>
    public float fontSize = 0.5f;
    void Start()
    {
        
    }

    public void Init()
    {
        
    }

    #region FuncButtonS
    [ContextMenu("SearchALLStar")]
    public void SearchALLStar()
    {
        stars = new List<StarObj>();
        StarObj[] temp = transform.GetComponentsInChildren<StarObj>(true);
        for(int i = 0; i < temp.Length; i++)
        {
            stars.Add(temp[i]);
        }
    }

    [ContextMenu("SetTextOrderInLayer")]
    public void SetTextOrderInLayer()
    {
        Renderer levelUpRenderer = txtLevelUp.GetComponent<Renderer>();
        levelUpRenderer.sortingLayerName = GameLayer.SortingLayers.Object2D_UI.ToString();
        levelUpRenderer.sortingOrder = 2;

        Renderer levelRenderer = txtLevel.GetComponent<Renderer>();
        levelRenderer.sortingLayerName = GameLayer.SortingLayers.Object2D_UI.ToString();
        levelRenderer.sortingOrder = 2;
    }

    #endregion

    #region PlayAnim

    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        tranStar.gameObject.SetActive(false);

        LeanTween.pause(tranLevelBox.gameObject);//기존에 남아있는 값을 초기화
        // Starting from scale zero lets the box grow to 1.1 over 0.5 s, then settle to 1 over 0.25
        // s.
        tranLevelBox.localScale = new Vector3(0, 0, 0);

        tranStar.gameObject.SetActive(true);
        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].ShotStar();
        }

        LeanTween.scale(tranLevelBox.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(() =>
        {
            LeanTween.scale(tranLevelBox.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.25f).setOnComplete(() =>
            {
                
            });
        });

        // The title starts turned 50 degrees and rotates back to 0 over 0.5 s.
        tranTitle.localEulerAngles = new Vector3(0, 0, 50);
        LeanTween.rotateLocal(tranTitle.gameObject, new Vector3(0, 0, 0), 0.5f);

        // tranLevel grows to 1.5 over 0.75 s and returns to 1 over 0.5 s. Its starting scale is
        // not reset first.
        LeanTween.scale(tranLevel.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.75f).setOnComplete(() =>
        {
            LeanTween.scale(tranLevel.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setOnComplete(() =>
            {

            });
        });

        
        StartCoroutine(IEnumAutoClose());
    }

    /// <summary>
    /// The total life is 5 s from PlayAnim: the stars hide at 2 s and Delete runs at 5 s.
    /// </summary>
    IEnumerator IEnumAutoClose()
    {
        yield return new WaitForSeconds(2.0f);

        tranStar.gameObject.SetActive(false);

        yield return new WaitForSeconds(3.0f);

        Delete();
    }

    #endregion

    /// <summary>
    /// A _level of -1 means the level is read from StaticHelper using the floor box's ID.
    /// </summary>
    public void InitFloorBox(FloorBox _floorBox, int _level = -1)
    {
        floorBox = _floorBox;

        if(_level != -1)
        {
            SetLevel(_level);
        }
        else
        {
            SetLevel(StaticHelper.GetFloorBox(floorBox.GetID()).getLevel());
        }        

        // The raised order keeps the building drawn above others while the effect shows, until
        // Delete calls UpdateOrderLayer.
        floorBox.SetBuildingOrderLayer(1000);
    }

    #region Set

    public void SetLevel(int _level)
    {
        txtLevelUp.text = GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetOther(22));
        txtLevel.text = string.Format("{0}", _level);

        CreateLevelTexture(_level);
    }

    /// <summary>
    /// Destroys the digits from any earlier call, then clones levelObj once per decimal digit and
    /// uses the digit as the index into sprites. _level must be non-negative, and sprites needs an
    /// entry for each digit that can appear, up to index 9. For example, level 27 with the default
    /// fontSize puts digits at x 0 and 0.5, and the layer shifts by -0.25 to centre them.
    /// </summary>
    public void CreateLevelTexture(int _level)
    {
        if (levelObjs != null)
        {
            for (int i = 0; i < levelObjs.Count; i++)
            {
                Destroy(levelObjs[i].gameObject);
            }
        }

        levelObjs = new List<SpriteRenderer>();

        string levelString = string.Format("{0}", _level);

        for (int i = 0; i < levelString.Length; i++)
        {
            // Converts the digit character to its numeric value through a one-character string.
            int num = int.Parse(string.Empty + levelString[i]);

            GameObject temp = Instantiate(levelObj.gameObject, Vector3.zero, Quaternion.identity);
            temp.transform.SetParent(tranLevelLayer);
            temp.name = string.Empty + num;
            temp.transform.localPosition = new Vector3(fontSize * i, 0, 0);
            temp.transform.localEulerAngles = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            temp.gameObject.SetActive(true);

            SpriteRenderer renderer = temp.GetComponent<SpriteRenderer>();
            renderer.sprite = sprites[num];
            levelObjs.Add(renderer);
        }

        tranLevelLayer.localPosition = new Vector3(-fontSize * 0.5f * (levelObjs.Count - 1), 0, 0);
    }
    #endregion

    /// <summary>
    /// Restores the building's order layer, then destroys tranSelf only if it is assigned.
    /// </summary>
    public void Delete()
    {
        floorBox.UpdateOrderLayer();

        if (tranSelf != null)
        {
            Destroy(tranSelf.gameObject);
        }
    }
}
