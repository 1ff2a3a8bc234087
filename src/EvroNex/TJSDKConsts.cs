/*
 * Two enums: URL targets app or h5, and ad kinds icon or insert.
 */
namespace EvroNex
{
	public enum URLTYPE{ app, h5 };
	public enum ADTYPE{  icon, insert };
}
