public delegate void RoadEventLimitsChangedHandler(
	object sender,
	float l, // left
	float r  // right
);
