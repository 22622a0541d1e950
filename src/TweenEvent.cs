public delegate void TweenEventHandler(
	object sender
);

public delegate float easing(
	float t, 	// current time (between 0 and d)
	float b, 	// initial value
	float c, 	// change (final value - initial value)
	float d 	// duration value
);
