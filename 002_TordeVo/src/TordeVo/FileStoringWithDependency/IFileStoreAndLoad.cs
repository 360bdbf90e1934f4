/*
 * Declares an interface with no members, so any class can implement it.
 */
namespace FileStoringWithDependency.IFileStoreAndLoad
{
    public interface IFileStoreAndLoad
    {
    }
}
