/*
 * Reads and writes whole files as strings by file name, asynchronously.
 */
using System.Threading.Tasks;

namespace Countdown.Mobile.Core.Services
{
    public interface IFileService
    {
        Task<string> GetFile(string fileName);
        Task SaveFile(string fileName, string fileContent);
    }
}
