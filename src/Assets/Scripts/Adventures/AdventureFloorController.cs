/*
 * Builds the adventure map's floor boxes from the adventure floor table and lays them out in a
 * grid of `column` columns. Each box's saved data comes from the profile's explore map; the first
 * time a box id is seen, an entry is created and added there. The lock comes from the linked
 * adventure and is reset on every build. Show rebuilds only when asked, so otherwise the map keeps
 * its existing boxes.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

// Controller: the adventure map, floor boxes kept in the profile's explore map; a stage box is locked until the stage before is won.
public class AdventureFloorController : MonoBehaviour {

    [Header("Layer")]
    public Transform tranFloorLayer;
    public GameObject objFloorBox;

    [Header("Setting")]
    public int column = 3;
    public float boxWidth = 2f;
    public float boxHeight = 1f;

    private static AdventureFloorController instance;
    private List<FloorBox> floorBoxs = new List<FloorBox>();

    private void Awake() {
        instance = this;
    }

    public static AdventureFloorController Instance() {
        return instance;
    }

    // _reload: builds the map again from the saved state
    public void Show(bool _show, bool _reload) {
        if (_reload) {
            InitFloorBox();
        }

        tranFloorLayer.gameObject.SetActive(_show);
    }

    private void InitFloorBox() {
        ClearFloorBox();

        int count = GameData_AdventureFloorBox.AdventureFloorBoxData.GetLength(0);
        // Row count rounded up; for example, 10 boxes in 3 columns gives 4 rows.
        int row = (count + column - 1) / column;
        for (int i = 0; i < count; i++) {
            floorBoxs.Add(FloorController.CreateFloorBox(objFloorBox, tranFloorLayer, i, row, column, boxWidth, boxHeight, GetExploreFloorBox(i)));
        }
    }

    private void ClearFloorBox() {
        for (int i = 0; i < floorBoxs.Count; i++) {
            if (floorBoxs[i] != null) {
                Destroy(floorBoxs[i].gameObject);
            }
        }

        floorBoxs = new List<FloorBox>();
    }

    private DataObject.UserFloorBox GetExploreFloorBox(int _id) {
        Dictionary<ObscuredInt, DataObject.UserFloorBox> map = StaticHelper.GetUserProfile().getUserExploreMap();
        DataObject.UserFloorBox content = null;
        map.TryGetValue(_id, out content);
        if (content == null) {
            // A new entry starts shown, with its floor id taken from the table, and goes into the
            // profile's map.
            content = new DataObject.UserFloorBox();
            content.setFBID(_id);
            content.setFloorID(GameData_AdventureFloorBox.GetAdventureFloorBoxValue(_id, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.Floor));
            content.setDisplay(true);
            map.Add(_id, content);
        }

        int adventureID = GameData_AdventureFloorBox.GetAdventureFloorBoxValue(_id, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex);
        // A box with adventure index -1 is never locked; the others follow their adventure's lock
        // flag, reapplied on every build rather than only on creation.
        content.setLock(adventureID != -1 && StaticHelper.GetAdventure(adventureID).getLock());
        return content;
    }

    #region Get and Set

    public FloorBox GetFloorBox(int _id) {
        for (int i = 0; i < floorBoxs.Count; i++) {
            if (floorBoxs[i].GetID() == _id) {
                return floorBoxs[i];
            }
        }

        // Returns null when no box has that id.
        return null;
    }

    // The number of rows that have a shown box.
    public int GetLayerValue() {
        int layer = 0;
        for (int i = 0; i < floorBoxs.Count; i++) {
            if (floorBoxs[i].GetData().getDisplay()) {
                // id / column + 1 is the 1-based row; for example, with 3 columns, a shown box
                // with id 7 is in row 3. Returns 0 when no box is shown.
                layer = Mathf.Max(layer, floorBoxs[i].GetID() / column + 1);
            }
        }

        return layer;
    }
    #endregion
}
