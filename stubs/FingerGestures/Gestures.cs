// Stand-in for FingerGestures: the gesture and finger event types PrisaRia.Component.Base's handlers take.
public class Gesture
{
}

public class TapGesture : Gesture
{
}

public class DragGesture : Gesture
{
}

public class LongPressGesture : Gesture
{
}

public class PinchGesture : Gesture
{
}

public class SwipeGesture : Gesture
{
}

public class TwistGesture : Gesture
{
}

public class FingerEvent
{
}

public class FingerDownEvent : FingerEvent
{
}

public class FingerUpEvent : FingerEvent
{
}

public class FingerHoverEvent : FingerEvent
{
}

public class FingerMotionEvent : FingerEvent
{
}
