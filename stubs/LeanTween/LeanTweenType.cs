// Stand-in for LeanTween's LeanTweenType (tweening library): the easing curves a tween can use.
public enum LeanTweenType
{
    linear,
    easeInSine,
    easeInOutSine,
    easeOutBounce
}
