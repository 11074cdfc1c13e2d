// Stand-in for DOTween (DG.Tweening): CardSkill.cs, Mainhelp.cs and PropSeal.cs import the namespace
// but call none of its members, so it holds only an internal placeholder (a namespace exists in C#
// only when it holds a type).
namespace DG.Tweening
{
	internal class Placeholder
	{
	}
}
