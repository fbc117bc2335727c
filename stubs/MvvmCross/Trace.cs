// Stand-in for MvvmCross's trace (MvvmCross.Platform.Platform): writes to the debug output.
using MvvmCross.Platform.Core;

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, string message);
    }

    public class MvxTrace : MvxSingleton<IMvxTrace>, IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            System.Diagnostics.Debug.WriteLine($"{level} {tag}: {message}");
        }
    }

    public interface IMvxJsonConverter
    {
        string SerializeObject(object toSerialise);
        T DeserializeObject<T>(string inputText);
    }
}
