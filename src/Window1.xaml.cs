/*
 * Shows the program's major.minor version in a label and, on a button click, compares it with a
 * version string downloaded from the update site. If the remote version is newer and the user
 * agrees, the code downloads a replacement executable and hands off to a hidden shell command that
 * swaps it in and restarts. Control runs from Button_Click to checkUpdateCl, which uses cmd for
 * the swap.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Diagnostics;
using System.Security;
using System.Reflection;
using System.Net;
using System.IO;
using System.Windows.Forms;

namespace test
{
    /// <summary>
    /// Логика взаимодействия для Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        string programCurentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(2);
        public Window1()
        {
            InitializeComponent();
            updateLabel.Content = "Версия программы  (" + programCurentVersion + ")";
        }


        /// <summary>
        /// Starts cmd.exe with /c in a hidden window and does not wait, so the command outlives
        /// this process.
        /// </summary>
        public void cmd(string cmdshell)
        {
            ProcessStartInfo cmdcommandgo = new ProcessStartInfo();
            cmdcommandgo.FileName = "cmd.exe";
            cmdcommandgo.Arguments = "/c " + cmdshell;
            cmdcommandgo.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(cmdcommandgo);


        }

        void checkUpdateCl(bool cliclUser)
        {

            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                // When this check is false, nothing is downloaded and the label is left unchanged.
                if (IRCTable.checkConnection.update() == true)
                {
                    string stringLastVersion = client.DownloadString("https://tableupdates.example/tablever.html");

                    // Version compares part by part, so "1.10" counts as newer than "1.9"; a
                    // malformed remote string throws here.
                    if (new Version(stringLastVersion) > new Version(programCurentVersion))
                    {
                        updateLabel.Content = "Доступно обновление с " + programCurentVersion + " до " + stringLastVersion;
                        DialogResult result1 = System.Windows.Forms.MessageBox.Show("Доступно обновление с " + programCurentVersion + " до " + stringLastVersion + "Вы уверенны что хотите обновится? ", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                        if (result1 == System.Windows.Forms.DialogResult.Yes)
                        {

                            string curentFileName = System.IO.Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().Location);
                            client.DownloadFile("https://tableupdates.example/ircta.exe", "ircta.exe");

                            // The && chain stops at the first failing step: the process must be
                            // killed and given a second before its file can be deleted and
                            // replaced by the download.
                            cmd("taskkill /f /im \"" + curentFileName + "\" && timeout /t 1 && del \"" + curentFileName + "\" && ren ircta.exe \"" + curentFileName + "\" && \"" + curentFileName + "\"");
                            updateLabel.Content = "Версия программы  (" + programCurentVersion + ")";
                        }
                    }
                    else
                    {
                        updateLabel.Content = "Версия программы  (" + programCurentVersion + ")";
                        // The up-to-date message appears only when the user started the check.
                        if (cliclUser == true)
                        {
                            System.Windows.Forms.MessageBox.Show("У вас последняя версия программы!", "CheckUpdate", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }

            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            checkUpdateCl(true);
        }
    }
}
