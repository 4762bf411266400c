/*
 * Contract for a titled, named controller with enter, leave, dispose and policy-check operations.
 */
namespace SYRERIX.Core
{
    public interface IRibbonControllor
    {
        string Title { get; set; }

        string Name { get; set; }

        void Enter();

        void Leave();

        void Dispose();

        bool CheckPolicy();
    }
}
