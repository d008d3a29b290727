// Stand-in for the client of the maker's licence server, which is not reachable here.
// It always refuses: no copy is registered, so login1.yanzheng sends every first load to regin.aspx.
namespace CustomerManagement.ServiceReke
{
    public class kehuSoapClient
    {
        // Is the copy registered to this phone number?
        public bool drku(string phone)
        {
            return false;
        }

        // The end of the trial for this phone number: none is granted.
        public string drkusj(string phone)
        {
            return "";
        }
    }
}
