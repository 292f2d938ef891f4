/*
 * Declares three enums for the controls namespace with no behaviour of their own; their effect
 * comes from the code that switches on them.
 */
namespace QuareMex.Controls
{
    #region TypeButton
    public enum TypeButton
    {
        OnReleased,
        OnPressed
    }
    #endregion

    #region TypeComportamentoTexture
    public enum TypeComportamentoTexture
    {
        Layout01OrLayout02,
        Layout01AndLayout02
    }
    #endregion

    #region TypeNavigazionePad
    public enum TypeNavigazionePad
    {
        Vertical,
        Horizontal,
        Both,
        VerticaleNext
    }
    #endregion
}
