/*
 * Rounding modes for automatic scaling: none, down, up or nearest.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum AutoScaleMode
	{
        None, 
		Floor,
		Ceil,
		Round
	}
}
