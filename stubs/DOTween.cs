// Stand-in for DOTween: src/AdsTestSuite.cs only imports DG.Tweening and calls nothing in it, so the
// namespace holds one empty class for the import to find.
namespace DG.Tweening
{
    public static class DOTween { }
}
