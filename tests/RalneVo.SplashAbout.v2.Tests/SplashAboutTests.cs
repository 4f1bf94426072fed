using System.Windows.Forms;
using RalneVo.SplashAbout.v2;
using Xunit;

public class SplashAboutTests
{
    static int OpenWindows()
    {
        return Application.OpenForms.Count;
    }

    [Fact]
    public void TheSplashFollowsTheStartAndClosesTwiceAndAMessageShowsAgain()
    {
        // BeamBoard closes the splash at the end of its constructor and again in its Load
        SplashScreen.Show();
        SplashScreen.Status = "Initialize Tpa Component ...";
        SplashScreen.Progress = 20;
        Assert.Equal(1, OpenWindows());
        SplashScreen.Close();
        SplashScreen.Close();
        Assert.Equal(0, OpenWindows());

        // The optimiser's wait message is one object shown for every run
        RalneVo.SplashAbout.v2.Message wait = new RalneVo.SplashAbout.v2.Message();
        wait.Text = "Optimizing Process ...";
        for (int run = 0; run < 2; run++)
        {
            wait.Show();
            Assert.Equal(1, OpenWindows());
            wait.Close();
            Assert.Equal(0, OpenWindows());
        }
    }
}
