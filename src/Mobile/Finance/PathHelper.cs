/*
 * Builds paths from the folder that holds the executing assembly, where the data file and the
 * image folder both sit directly.
 */
using System.IO;
using System.Reflection;

using Mobile.Finance.Aspects.Validation;

namespace Mobile.Finance
{
    public sealed class PathHelper
    {
        static PathHelper()
        {
        }

        private PathHelper()
        {
        }

        [ParameterValidation]
        public static string GetResourcePath()
        {
            return Path.Combine(PathHelper.GetDataDirectory(), MessageResources.DataFileName());
        }

        [ParameterValidation]
        public static string GetAssemblyCodeBase()
        {
            Assembly entryAssembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = entryAssembly.GetName();
            return assemblyName.CodeBase;
        }

        [ParameterValidation]
        public static string GetDataDirectory()
        {
            // The code base is a file URI, so Uri.LocalPath turns it into a local path before its
            // directory part is taken.
            return Path.GetDirectoryName(new System.Uri(PathHelper.GetAssemblyCodeBase()).LocalPath);
        }

        [ParameterValidation]
        public static string GetAlternateDataPath()
        {
            // LoadImage and SaveTempImage both resolve file names against this folder.
            return Path.Combine(PathHelper.GetDataDirectory(), MessageResources.ImageFolderName());
        }
    }
}
