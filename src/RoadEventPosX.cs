public delegate void RoadEventPosXHandler(
	object sender,
	float x, 	// position
	float hw 	// half width
);
