/*
 * Android implementation of IFileStoreAndLoad, which declares no members to implement.
 */
namespace FileStoringWithDependency.Droid.FileStoreAndLoad
{
    public class FileStoreAndLoad : FileStoringWithDependency.IFileStoreAndLoad.IFileStoreAndLoad
    {
    }
}
