// Stand-in for LeanTween's LeanTweenType: the ease names the game picks (all run linear except punch, which returns to the start).
public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,
    easeOutBack,
    easeInElastic,
    punch
}
