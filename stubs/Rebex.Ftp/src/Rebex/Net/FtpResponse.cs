// Stand-in for Rebex FTP's FtpResponse: a server reply, its code and its text.
namespace Rebex.Net
{
    public class FtpResponse
    {
        public FtpResponse(int code, string description)
        {
            Code = code;
            Description = description;
        }

        public int Code { get; private set; }

        public string Description { get; private set; }

        public override string ToString()
        {
            return Code + " " + Description;
        }
    }
}
