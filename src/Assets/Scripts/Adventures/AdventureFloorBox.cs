/*
 * Displays one cell of the battle board. SetFloor replaces its floor prefab under tranChild,
 * aligns the sit point with the new floor, applies this box's sorting order and fades the floor
 * in. Actors parented through GetSitPoint use the loaded floor's own point when one exists and
 * otherwise tranSitPoint.
 */
using UnityEngine;

// View
public class AdventureFloorBox : MonoBehaviour {

    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranSitPoint;
    public SpriteRenderer sprFloor;

    [Header("Setting")]
    public int orderLayer;
    public Floor floor;

    private void Start() {

    }

    /// <summary>
    /// Offsets tranChild, so the loaded floor and anything parented under it move with it.
    /// </summary>
    public void SetFloorBoxPointY(float _valY) {
        tranChild.localPosition = new Vector3(0, _valY, 0);
    }

    public void SetSprite(Sprite _sprite) {
    }

    public void ShowDefaultSprite(bool _show) {
        sprFloor.enabled = _show;
    }

    public void SetFloor(Floor.FloorType _floorType) {
        ShowDefaultSprite(false);
        // The old floor is destroyed first. If the loader returns null, the box stays empty and
        // GetSitPoint falls back to tranSitPoint.
        CleanFloor();

        GameObject floorObj = FloorObjectLoader.ResLoadFloor(_floorType);
        if (floorObj != null) {
            floorObj.transform.name = string.Format("{0}", _floorType.ToString());

            floorObj.transform.SetParent(tranChild);
            floorObj.transform.localPosition = Vector3.zero;
            floorObj.transform.localEulerAngles = Vector3.zero;
            floorObj.transform.localScale = Vector3.one;

            floor = floorObj.GetComponent<Floor>();

            // 因為區域格子父物件有設置 Mouseable 所以這邊就不需要二度設定 Mouseable
            // Floor 的話上面第二次 併入的可以直接不用設置 Mouseable
            floorObj.GetComponent<RayCastCall>().rayCastTarget = null;

            UpdateBuildingPositionWithFloor();
            UpdateOrderLayer();
        }

        PlayShowAnimation();
    }

    public void UpdateBuildingPositionWithFloor() {
        if (floor != null) {
            // Copies the world position once; it is not kept in sync if the floor moves
            // afterwards.
            tranSitPoint.position = floor.GetSitPoint().position;
        }
    }

    public void UpdateOrderLayer() {
        if (floor != null) {
            floor.SetOrderLayer(orderLayer);
        }
    }

    public void CleanFloor() {
        if (floor != null) {
            Destroy(floor.gameObject);
            floor = null;
        }
    }

    public void PlayShowAnimation() {
        if (floor != null) {
            floor.FadeIn();
        }
    }

    public Transform GetSitPoint() {
        if (floor != null) {
            return floor.GetSitPoint();
        }

        return tranSitPoint;
    }

    public int GetOrderLayer() {
        return orderLayer;
    }
}
