/*
 * Container contract with a single ForceCreate method; having no modifier, it is internal to its
 * assembly.
 */
namespace GARDETOR.GOB.Utilities.IoC
{
    interface ITypeContainer
    {
        void ForceCreate();
    }
}
