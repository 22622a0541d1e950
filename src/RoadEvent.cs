/// <summary>
/// Road event callback carrying sender, half width, child type and side.
/// </summary>
public delegate void RoadEventHandler(
	object sender,
	int hw, 	// half width
	RoadCreator.ChildTypes t,
	RoadCreator.ChildSide s
);
