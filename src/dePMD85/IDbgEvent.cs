/*
 * Declares three parameterless callbacks, for debug exit, pause and run.
 */
namespace dePMD85
{
    public interface IDbgEvent
    {
        void OnDebugExit();
        void OnDebugPause();
        void OnDebugRun();
    }
}
