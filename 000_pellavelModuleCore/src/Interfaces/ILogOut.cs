namespace pellavel.Module
{
    /// <summary>The application's status line: progress text shown while a long job runs.</summary>
    public interface ILogOut
    {
        void SetStatus(string text);
        void StopDisplayMsg();
    }
}
