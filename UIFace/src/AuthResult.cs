using System.Threading.Tasks;

namespace UIFace
{
    /// <summary>
    /// A pending sign-in: the shell's code and the task that gives it to the caller.
    /// </summary>
    public class AuthResult
    {
        public string Code { get; set; }
        public Task<string> Task { get; set; }
    }
}
