/*
 * Declares a visitor over nodes of type T with begin, visit and end hooks.
 */
namespace HQMFileConverter
{
    public interface IVisitor<T>
    {
        void Begin();
        void Visit(T node);
        void End();
    }
}
