// Stand-in for DOTween (DG.Tweening): a tweening library, not rebuilt. Only the Sequence type is named by the game (as a field type).
namespace DG.Tweening
{
    public class Sequence
    {
    }
}
