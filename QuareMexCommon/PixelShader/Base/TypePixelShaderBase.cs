/*
 * Declares a three-value enum with no behaviour of its own.
 */
namespace QuareMex.PixelShader.Base
{
    #region TypePixelShaderBase
    public enum TypePixelShaderBase
    {
        ListCustomCycle,
        ListInstance,
        ListInstanceEffect
    }
    #endregion
}
