/*
 * Lets UI objects apply a size defined by WindowSizeManager.
 */
namespace KSuiteCommon
{
    public interface IResizableUIObject
    {
        void ApplySize(WindowSizeManager.Size i_size);
    }
}
