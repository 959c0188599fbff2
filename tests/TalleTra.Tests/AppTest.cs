using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalleTra.Tests
{
    /// <summary>
    /// Each test gets the server stand-in on its seed data and the app started on the phone stand-in.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly State State = State.Load(AppContext.BaseDirectory);
        protected readonly WebApplication Backend;
        protected Phone.Phone Phone;
        protected string Screen;

        protected AppTest()
        {
            Backend = Server.Backend.Create(0, State);
            System.Threading.Tasks.Task.Run(() => Backend.StartAsync()).GetAwaiter().GetResult();
            StartPhone();
        }

        protected void StartPhone(bool ios = false, bool tablet = false)
        {
            Phone?.Dispose();
            Phone = new Phone.Phone();
            Phone.Start(ios, tablet, Backend.Urls.First());
            Screen = Phone.Flush() + Phone.Screen();
        }

        /// <summary>
        /// Runs phone commands, one a line, and keeps what the last one showed.
        /// </summary>
        protected string Do(params string[] colCommands)
        {
            foreach (string sCommand in colCommands)
            {
                Screen = Phone.Run(sCommand);
            }
            return Screen;
        }

        protected void SignIn(string sName = "asha", string sPassword = "asha123")
        {
            Do("tap arrow", "tap SIGN IN", "type entryUserName " + sName, "type entryPassword " + sPassword, "tap SIGN IN");
        }

        /// <summary>
        /// The screen line that follows the line showing sLabel.
        /// </summary>
        protected string After(string sLabel)
        {
            var colLines = Screen.Split('\n').Select(l => l.Trim()).ToList();
            return colLines[colLines.IndexOf(sLabel) + 1];
        }

        /// <summary>
        /// Points the app at an address the backend doesn't serve, so every call fails as on a
        /// broken network, until ServerRecovers.
        /// </summary>
        protected void ServerFails() => TalleTra.General.Common.gApplicationURL = Backend.Urls.First() + "/failing/";

        protected void ServerRecovers() => TalleTra.General.Common.gApplicationURL = Backend.Urls.First() + "/";

        protected Invitation Invitation(int iId) => State.Invitations.Single(i => i.SurveyInvetoryID == iId);

        protected T Field<T>(string sName) => (T)(object)Phone.Named(sName);

        public void Dispose()
        {
            Phone.Dispose();
            System.Threading.Tasks.Task.Run(() => Backend.StopAsync()).GetAwaiter().GetResult();
        }
    }
}
