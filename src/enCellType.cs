 
/// <summary>
/// Names each kind of cell; without explicit values each constant equals its position from zero, so
/// StartTile is 0 and reordering renumbers later entries.
/// </summary>
public enum enCellType
{
	StartTile, Run, Hill_Down, Mega_Ramp, Mega_Ramp_Start, Half_Pipe, Half_Pipe_End, AreaTransition, Small_Bridge, Tunnel_Start,
	Tunnel, Bridge, Bridge_Left_Lane, Bridge_Right_Lane, Bridge_Middle_Lane, Bridge_Two_Lane, Broken_Bridge, Broken_Bridge_Center,
	Broken_Bridge_Left, Broken_Bridge_Right, RoadBridge, Park_Gate, Park_Underpass_End, Underpass_Start, City_Underpass_End, Underpass_Tile,
	City_Bridge_Start, City_Bridge_End, TutorialEnd,
}
