// Stands in for CodeStage Anti-Cheat's ObscuredInt: only a using alias names it, so the type is empty.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt { }
}
