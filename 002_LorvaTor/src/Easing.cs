/// <summary>
/// Names easing curves: Linear, then Quad, Cube, Back, Expo, Sine and Elastic, each in In, Out and
/// InOut forms. Also defines the float-to-float Easer delegate.
/// </summary>
public enum EaseType
{
    Linear,
    QuadIn,
    QuadOut,
    QuadInOut,
    CubeIn,
    CubeOut,
    CubeInOut,
    BackIn,
    BackOut,
    BackInOut,
    ExpoIn,
    ExpoOut,
    ExpoInOut,
    SineIn,
    SineOut,
    SineInOut,
    ElasticIn,
    ElasticOut,
    ElasticInOut,
}

public delegate float Easer(float t);
