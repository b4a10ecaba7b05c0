// Stand-in for LeanTween's LeanTweenType (global namespace): the easing curves the scripts ask for.
public enum LeanTweenType
{
	notUsed,
	linear,
	easeInQuad,
	easeOutQuad,
	easeInOutQuad,
	easeInCubic,
	easeOutCubic,
	easeInOutCubic,
	easeInOutSine,
	easeInExpo,
	easeOutCirc,
	easeInBack,
	easeOutBack,
	easeOutBounce,
	easeInElastic,
	easeOutElastic,
	punch
}
