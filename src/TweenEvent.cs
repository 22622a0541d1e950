public delegate void TweenEventHandler(
	object sender
);

public delegate float easing(
	float t, 	// current time (between 1 and d)
	float b, 	// initial value
	float c, 	// final value
	float d 	// duration value
);
