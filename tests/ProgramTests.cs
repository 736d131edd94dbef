/*
 * Drives the program through its assembly entry point in both modes, inside a fresh temp folder
 * holding DATA/A.BIN with the text "ABC". Console tests swap Console.Out to capture what Main
 * prints. Window tests run Main on an STA thread and act on the open form once its message loop
 * goes idle. The constructor moves the process into the temp folder and Dispose moves it back and
 * deletes the folder. The expected checksum is the byte sum kept to 16 bits, so "ABC" gives
 * 65+66+67 = 198 = 0xC6.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests change the process-wide current directory and console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WCHKSUM.Tests
{
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Captured before the constructor changes the current directory, so Dispose can restore
        /// it.
        /// </summary>
        readonly String sOldDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// A random name gives each test instance its own folder.
        /// </summary>
        readonly String sWorkDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ProgramTests()
        {
            Directory.CreateDirectory(Path.Combine(sWorkDirectory, "DATA"));
            File.WriteAllText(Path.Combine(sWorkDirectory, "DATA", "A.BIN"), "ABC");
            Directory.SetCurrentDirectory(sWorkDirectory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(sOldDirectory);
            // The current directory is restored first, because Windows will not delete a folder
            // that is still a process's current directory.
            Directory.Delete(sWorkDirectory, true);
        }

        static void RunMain(params String[] args)
        {
            // The array is wrapped in object[] so Invoke passes it as Main's single parameter
            // instead of spreading its items.
            typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        static String RunConsole(params String[] args)
        {
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            // The finally puts the real console back even when Main throws.
            try { RunMain(args); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        /// <summary>
        /// Starts the window through Main on an STA thread, runs the steps once it is idle, and
        /// fails unless Main returns by itself within ten seconds.
        /// </summary>
        static void RunWindow(Action<Form> steps)
        {
            Exception error = null;
            Form form = null;
            Thread t = new Thread(() =>
            {
                EventHandler idle = null;
                idle = (s, e) =>
                {
                    // Idle fires again and again, so the handler removes itself first and the
                    // steps run only once.
                    Application.Idle -= idle;
                    form = Application.OpenForms[0];
                    // If the steps throw, the form is closed so Application.Run returns and the
                    // thread ends. On success, the steps close the form themselves.
                    try { steps(form); }
                    catch (Exception ex) { error = ex; }
                    finally { if (error != null) form.Close(); }
                };
                Application.Idle += idle;
                RunMain();
            });
            // A background thread cannot keep the test process alive if the window hangs.
            t.IsBackground = true;
            // Windows Forms and the clipboard need an STA thread, and the apartment must be set
            // before Start.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            bool closed = t.Join(10000);
            // A control may only be touched from the thread that made it, so Close is marshalled
            // there through Invoke.
            if (!closed) form.Invoke((MethodInvoker)form.Close);
            Assert.True(closed, "the window did not close");
            // Failures are rethrown on the test thread so that xUnit reports them.
            if (error != null) throw error;
        }

        [Fact]
        public void Console_PrintsChecksum()
        {
            // Switches are read case-blind, and the first /P: and /F: win.
            String output = RunConsole("/p:DATA/", "/f:a.bin", "/P:NONE/", "/F:B.BIN");
            // The expected output is the banner, two empty lines, then the result line.
            Assert.Matches(@"^WCHKSUM Copyright .* Rev\. \d+\.\d+\r?\n\r?\n\r?\nA\.BIN Checksum => 0xC6\r?\n$", output);
        }

        [Fact]
        public void Console_ReportsMissingFile()
        {
            Assert.EndsWith("Con't Find File" + Environment.NewLine, RunConsole("/P:DATA/", "/F:B.BIN"));
        }

        [Fact]
        public void Console_PrintsHelp()
        {
            // /? asks for help even with both switches; a missing switch falls back to help.
            foreach (String[] args in new[] { new[] { "/?", "/P:DATA/", "/F:A.BIN" }, new[] { "/P:DATA/" } })
            {
                String output = RunConsole(args);
                Assert.StartsWith("WCHKSUM Copyright", output);
                Assert.Contains("Syntax: WCHKSUM.exe [/Parameter]", output);
                Assert.DoesNotContain("Checksum =>", output);
            }
        }

        [Fact]
        public void Console_KeepsLow16Bits()
        {
            // 300 bytes of 0xFF sum to 0x12AD4.
            File.WriteAllBytes(Path.Combine("DATA", "FF.BIN"), Enumerable.Repeat((byte)0xFF, 300).ToArray());
            // 300 × 255 = 76500 = 0x12AD4, and keeping the low 16 bits leaves 0x2AD4.
            Assert.EndsWith("FF.BIN Checksum => 0x2AD4" + Environment.NewLine, RunConsole("/P:DATA/", "/F:FF.BIN"));
        }

        [Fact]
        public void Window_ListsCurrentDirectory()
        {
            File.WriteAllText("b.txt", "x");
            File.WriteAllText("c.txt", "y");
            RunWindow(form =>
            {
                Assert.Equal("WCHKSUM", form.Text);
                ListBox list = (ListBox)form.Controls["listBox1"];
                // The DATA folder does not appear, only the files. The names are sorted because
                // the listing order is not checked.
                Assert.Equal(new[] { "b.txt", "c.txt" }, list.Items.Cast<String>().OrderBy(n => n));
                form.Close();
            });
        }

        [Fact]
        public void Window_PressSumsSelectedFile()
        {
            // 257 bytes of 0xFF and one of 0xC7 sum to 0x100C6.
            File.WriteAllBytes("a.txt", Enumerable.Repeat((byte)0xFF, 257).Concat(new byte[] { 0xC7 }).ToArray());
            RunWindow(form =>
            {
                ListBox list = (ListBox)form.Controls["listBox1"];
                Button button = (Button)form.Controls["button1"];
                // With nothing selected, the press leaves the caption and the list unchanged.
                button.PerformClick();
                Assert.Equal("CHECKSUM", button.Text);
                Assert.Single(list.Items);

                list.SelectedItem = "a.txt";
                button.PerformClick();
                // 0x100C6 keeps 0x00C6. The caption adds an h suffix, while the clipboard gets
                // only the four hex digits.
                Assert.Equal("00C6h", button.Text);
                Assert.Equal("00C6", Clipboard.GetText());
                Assert.Empty(list.Items);
                form.Close();
            });
        }

        [Fact]
        public void Window_NextPressRestores()
        {
            File.WriteAllText("a.txt", "ABC");
            RunWindow(form =>
            {
                ListBox list = (ListBox)form.Controls["listBox1"];
                Button button = (Button)form.Controls["button1"];
                list.SelectedIndex = 0;
                button.PerformClick();
                // The second press puts the caption back and fills the list again.
                button.PerformClick();
                Assert.Equal("CHECKSUM", button.Text);
                Assert.Equal(new[] { "a.txt" }, list.Items.Cast<String>());
                form.Close();
            });
        }

        [Fact]
        public void Window_EscapeCloses()
        {
            // A key that reaches the button or the form, as the designer wires their KeyDown.
            Action<Control> escape = c => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new KeyEventArgs(Keys.Escape) });
            // Each call passes only if Escape closes the form within ten seconds, since these
            // steps never call Close.
            RunWindow(form => escape(form.Controls["button1"]));
            RunWindow(form => escape(form));
        }
    }
}
