// Stand-in for the outside sign-in service: nobody is signed in until DoLogin is called, which
// completes at once on this machine (no account server is reached).
public class TorvelixLogin
{
    public static readonly TorvelixLogin instance = new TorvelixLogin();

    private bool loggedIn;

    public bool IsLoggedIn()
    {
        return loggedIn;
    }

    public void DoLogin()
    {
        loggedIn = true;
    }
}
