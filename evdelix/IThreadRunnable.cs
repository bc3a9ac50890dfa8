/// <summary>
/// A unit of work with a single Run method; Core keeps one in m_callSerially.
/// </summary>
public interface IThreadRunnable
{
    void Run();
}
