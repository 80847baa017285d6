/*
 * Declares one method that receives a new status text string.
 */
namespace TimeSystem
{
    public interface ISplashForm
    {

        void SetStatusInfo(string NewStatusInfo);
    }
}
