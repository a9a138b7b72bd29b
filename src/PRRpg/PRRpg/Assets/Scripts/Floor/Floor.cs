/*
 * Represents one floor tile in the scene: it keeps references to its child layers for tile art,
 * building and actors, tints the tile through a highlight component when locked, mirrors or
 * bounces the effect layer, and sets the sorting order of all tile sprites together. Init stores
 * the owning FloorBox; the move pointer and highlight component are looked up on first use and
 * then cached.
 */
using UnityEngine;

using AssemblyCSharp;

public class Floor : MonoBehaviour
{
    public enum FloorType
    {
        FloorNULL = -1,
        Floor0 = 0,
        Floor1,
        Floor2,
        Floor3,
        Floor4,
        Floor5,
        Floor6,
        Floor7,
        Floor8,
        Floor9,
        Floor10,
        Floor11,
        Floor12,
        Floor13,
        Floor14,
        Floor15,
        Floor16,
        Floor17,
        Floor18,
        Floor19,
        Floor20,
        Floor21,
        Floor22,
        Floor23,
    }


    //------------------------------------------
    // Layer
    [Header("Layer")]
    public Transform tranSelf;


    public Transform tranChild; // 효과 연출용 레이어(플립, 줌 등등)
    public Transform tranModel; // 타일 아트
                                //만약 몬스터 풀 활용하려면 따로 케릭 레이어 필요함.

    // 건물
    public Transform tranBuilding;

    // 캐릭레이어
    public Transform tranActor;

    FloorBox floorBox = null;

    //------------------------------------------
    // 타일&Model
    // 플림시 로직
    [Header("Floor")]
    public SpriteRenderer[] sprFloors; // 타일&Model


    //------------------------------------------
    // 플롯트
    [Header("FloorPoint")]
    public FloorPoint floorPoint;
    //------------------------------------------
    // 찍어주는 레이저 포인터
    [Header("MovePointer")]
    public Transform tranMovePoint;
    public MovePointer movePointer = null;

    // UI Highlight
    [Header("UIEffect")]
    public SpritesPlusHighlightButton spriteHighlightEffect = null;


    public FloorType floorType = FloorType.Floor1;

    public void Enter()
    {
    }

    public void Clicked()
    {
    }

    public void Init(FloorBox _floorBox)
    {
        floorBox = _floorBox;
    }

    [ContextMenu("InitALLSpriteRenderer")]
    public void InitALLSpriteRenderer()
    {
        // Collects the SpriteRenderers on this object and its active children, replacing whatever
        // was assigned in the Inspector.
        sprFloors = GetComponentsInChildren<SpriteRenderer>();
    }

    public void LockFloor(bool _lock)
    {
        // 어두우게 만들기
        if (spriteHighlightEffect == null)
        {
            // Fetched once on demand; if the object has no SpritesPlusHighlightButton, the Lock or
            // UnLock call below throws.
            spriteHighlightEffect = GetComponent<SpritesPlusHighlightButton>();
        }

        if (_lock)
        {
            spriteHighlightEffect.Lock( SpritesPlusHighlightButton.ColorStyle.Gray );
        }
        else
        {
            spriteHighlightEffect.UnLock( SpritesPlusHighlightButton.ColorStyle.Gray );
        }
    }

    public void SetLockColor(int _index)
    {
        if (spriteHighlightEffect == null)
        {
            spriteHighlightEffect = GetComponent<SpritesPlusHighlightButton>();
        }

        spriteHighlightEffect.SetHue(_index);
    }

    //----------------------------------------------
    public void Flip( bool _flip )
    {
        // Only the effect layer is mirrored on X, so the floor's own transform and position stay
        // unchanged.
        tranChild.localScale = new Vector3((_flip ? -1.0f : 1.0f), 1f, 1f);
    }

    public void FadeIn()
    {
        // Stops any running tween on the layer and resets it to the origin first, so repeated
        // calls restart the 0.1 s rise of 0.5 units and the 0.1 s return instead of stacking
        // offsets.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);
        tranChild.localPosition = new Vector3(0f, 0f, 0f);
        LeanTween.moveLocal(tranChild.gameObject, new Vector3(0f, 0.5f, 0f), 0.1f).setOnComplete(delegate ()
        {
            LeanTween.moveLocal(tranChild.gameObject, Vector3.zero, 0.1f);
        });
    }
    //FadeIn 끝
    //----------------------------------------------
    // SoringLayer
    // sprFloors Sorting Layer 플림 체크
    public void SetOrderLayer(int _orderLayer)
    {
        if( sprFloors != null)
        {
            for (int i = 0; i < sprFloors.Length; i++)
            {
                // All tile sprites share one sorting order; GetOrderLayer reads it back from the
                // first renderer only and returns 0 when there are none.
                sprFloors[i].sortingOrder = _orderLayer;
            }
        }
    }
    //----------------------------------------------

    public FloorType GetFloorType()
    {
        return floorType;
    }

    public SpriteRenderer[] GetSpriteRenderer()
    {
        return sprFloors;
    }

    public int GetOrderLayer()
    {
        if (sprFloors != null && sprFloors.Length > 0)
        {
            return sprFloors[0].sortingOrder;
        }
        return 0;
    }

    public MovePointer GetMovePointer()
    {
        if (movePointer == null)
        {
            // Cached once found, so the lookup repeats only while no MovePointer exists; a missing
            // component is logged and null is returned.
            movePointer = tranMovePoint.GetComponent<MovePointer>();
            if (movePointer == null)
            {
                Debug.Log("Miss MovePointer!!! " + floorType.ToString());
            }
        }

        return movePointer;
    }
    //땅-오브젝트 간 거리 계산용
    public Transform GetSitPoint()
    {
        return tranBuilding;
    }

    // 정렬용 오브젝트가 아닌 타일이 종종 생겨서, 타일의 정렬을 원위치 시킨다.
    public void SetSODefault()
    {
        // Moves every tile sprite back to sorting layer id 0; sprFloors must be set before this
        // runs.
        for (int i = 0; i < sprFloors.Length; i++)
        {
            sprFloors[i].sortingLayerID = 0;
        }
    }
}
