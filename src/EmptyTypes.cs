/// <summary>Tween service that GameManager keeps; nothing calls it yet.</summary>
public class TweenManager : ITweenAnimation
{
}

/// <summary>Ads component that GameManager looks up; none is placed.</summary>
public class AdvertisementManager
{
}

/// <summary>Acceleration slider that PlayerInputView declares; none is placed.</summary>
public class SliderPlayerController
{
}
