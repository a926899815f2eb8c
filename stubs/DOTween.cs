// Stand-in for DOTween (DG.Tweening), the tween plug-in that GrillManager imports: nothing in it is
// called and no registry serves it, so its namespace stands empty.
namespace DG.Tweening { }
