// Stand-in for the Windows security API, compiled only off Windows (see src/AccessScanner.csproj).
// Under Mono, System.IO.DirectoryInfo.GetAccessControl throws PlatformNotSupportedException, so
// this class takes the place of System.IO.DirectoryInfo for Scanner.cs. It wraps the real class
// for everything but the security, which it builds in memory from the folder's Unix owner and
// mode bits: the owner as S-1-22-1-<uid>, and one Allow rule each for CREATOR OWNER, CREATOR
// GROUP and Everyone from the user, group and other bits.
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Mono.Unix;

namespace AccessScanner
{
    class DirectoryInfo
    {
        System.IO.DirectoryInfo info;

        public DirectoryInfo(String path)
            : this(new System.IO.DirectoryInfo(path))
        {
        }

        DirectoryInfo(System.IO.DirectoryInfo di)
        {
            info = di;
        }

        public String Name
        {
            get { return info.Name; }
        }

        public DirectoryInfo[] GetDirectories()
        {
            System.IO.DirectoryInfo[] dirs = info.GetDirectories();
            DirectoryInfo[] result = new DirectoryInfo[dirs.Length];
            for (int i = 0; i < dirs.Length; i++)
                result[i] = new DirectoryInfo(dirs[i]);
            return result;
        }

        public DirectorySecurity GetAccessControl()
        {
            if (!info.Exists)
                throw new DirectoryNotFoundException("Could not find a part of the path '" + info.FullName + "'.");
            UnixFileInfo ufi = new UnixFileInfo(info.FullName);
            FileAccessPermissions mode = ufi.FileAccessPermissions;
            DirectorySecurity ds = new DirectorySecurity();
            ds.SetOwner(new SecurityIdentifier("S-1-22-1-" + ufi.OwnerUserId));
            // Only well-known SIDs: Mono maps no other SID to an NTAccount in GetAccessRules.
            AddRule(ds, "S-1-3-0", mode, FileAccessPermissions.UserRead, FileAccessPermissions.UserWrite);
            AddRule(ds, "S-1-3-1", mode, FileAccessPermissions.GroupRead, FileAccessPermissions.GroupWrite);
            AddRule(ds, "S-1-1-0", mode, FileAccessPermissions.OtherRead, FileAccessPermissions.OtherWrite);
            return ds;
        }

        private static void AddRule(DirectorySecurity ds, String sid, FileAccessPermissions mode, FileAccessPermissions read, FileAccessPermissions write)
        {
            FileSystemRights rights = 0;
            if ((mode & read) != 0)
                rights |= FileSystemRights.ReadAndExecute;
            if ((mode & write) != 0)
                rights |= FileSystemRights.Modify;
            if (rights != 0)
                ds.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(sid), rights, AccessControlType.Allow));
        }
    }
}
