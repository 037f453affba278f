// Stand-in for the DevExpress enum DevExpress.Utils.Animation.WaitingAnimatorType: the animation of a wait indicator.
namespace DevExpress.Utils.Animation
{
    public enum WaitingAnimatorType { Default, Ring }
}
