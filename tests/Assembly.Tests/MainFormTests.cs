using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Assembly.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void WithoutKeyTheProgramIsATrialThatCannotGoOn()
        {
            RegDlg r = new RegDlg(Program.VersionDescr, Program.VersionLink);
            Assert.True(r.IsTrial);
            Assert.False(r.CanGo);
        }

        [Fact]
        public void AWrongActivationKeyIsRefused()
        {
            RegDlg r = new RegDlg(Program.VersionDescr, Program.VersionLink);
            typeof(RegDlg).GetField("productkey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(r)
                .GetType().GetProperty("Text").SetValue(typeof(RegDlg).GetField("productkey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(r), "0123456789AB");
            try
            {
                typeof(RegDlg).GetMethod("makeKeyFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(r, null);
                Assert.True(File.Exists(AppDomain.CurrentDomain.BaseDirectory + "key"));
                Assert.True(r.IsTrial);
                Assert.False(r.CanGo);
            }
            finally
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "key");
            }
        }
    }
}
