/*
 * Names four enemy states: visible and hidden, each preceded by a transition.
 */
namespace Atom.Enemies.Enemy
{
    public enum StateEnemy
    {
        TransactionForVisible,
        Visible,
        TransactionForHide,
        Hide
    }
}
