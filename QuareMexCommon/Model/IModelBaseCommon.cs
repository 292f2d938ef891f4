/*
 * Declares a read-only interface with two boolean properties.
 */
namespace QuareMex.Model
{
    #region IModelBaseCommon
    public interface IModelBaseCommon
    {
        bool IsDisposed { get; }
        bool RequiredNewSpriteBatchBegin { get; }
    }
    #endregion
}
