namespace Jaldetia.Common.Utilities.Interfaces
{
    /// <summary>An object that takes its new state from a <typeparamref name="T"/>.</summary>
    public interface IUpdatable<T>
    {
        void Update(T data);
    }
}
