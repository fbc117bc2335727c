/*
 * Reads and writes text files in the app's personal folder on a background task. Any I/O failure
 * is logged instead of thrown.
 */
using System.IO;
using System.Threading.Tasks;
using Android.Content.Res;
using Countdown.Mobile.Core.Services;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;

namespace Countdown.Mobile.Droid.Platform.Service
{
    public class FileService : IFileService
    {
        public Task<string> GetFile(string fileName)
        {
            return Task.Run(() =>
            {
                // The file name is joined to the personal folder path, so files live in the app's
                // own storage.
                var directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                var filePath = System.IO.Path.Combine(directory, fileName);
                try
                {
                    using (StreamReader file = File.OpenText(filePath))
                    {
                        return file.ReadToEnd();
                    }
                }
                catch (System.Exception ex)
                {
                    MvxSingleton<IMvxTrace>.Instance.Trace(MvxTraceLevel.Error, "FileServer", ex.Message);
                }

                // Reached when the file is missing or unreadable. The error has already been
                // logged, and the text "[]" is returned in place of the contents, so a first run
                // with no saved file still yields a value.
                return "[]";
            });
        }

        public Task SaveFile(string fileName, string fileContent)
        {
            return Task.Run(() =>
            {
                var directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                var filePath = System.IO.Path.Combine(directory, fileName);

                try
                {
                    // CreateText creates or overwrites the file, so each save replaces the whole
                    // content. Failures are logged, and the returned task still completes without
                    // error.
                    using (StreamWriter file = File.CreateText(filePath))
                    {
                        file.Write(fileContent);
                    }
                }
                catch(System.Exception ex)
                {
                    MvxSingleton<IMvxTrace>.Instance.Trace(MvxTraceLevel.Error, "FileServer", ex.Message);
                }
            });
        }
    }
}
