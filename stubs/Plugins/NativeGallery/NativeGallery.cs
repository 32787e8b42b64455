// Stand-in for Native Gallery (yasirkula's plug-in that saves media to the phone's gallery): the gallery is a folder of this machine's temp directory, one subfolder an album.
using System.IO;
using System.Threading.Tasks;

public static class NativeGallery
{
    public enum Permission
    {
        Denied = 0,
        Granted = 1,
        ShouldAsk = 2,
    }

    public enum PermissionType
    {
        Read = 0,
        Write = 1,
    }

    public enum MediaType
    {
        Image = 1,
        Video = 2,
        Audio = 4,
    }

    /// <summary>The folder holding the albums.</summary>
    private static string GalleryPath
    {
        get { return Path.Combine(Path.GetTempPath(), "NativeGallery"); }
    }

    /// <summary>A folder of this machine needs no permission.</summary>
    public static Permission CheckPermission(PermissionType permissionType, MediaType mediaTypes)
    {
        return Permission.Granted;
    }

    public static Task<Permission> RequestPermissionAsync(PermissionType permissionType, MediaType mediaTypes)
    {
        return Task.FromResult(Permission.Granted);
    }

    /// <summary>Writes the image bytes as album/filename in the gallery folder.</summary>
    public static Permission SaveImageToGallery(byte[] mediaBytes, string album, string filename)
    {
        string folder = Path.Combine(GalleryPath, album);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(filename)), mediaBytes);
        return Permission.Granted;
    }
}
