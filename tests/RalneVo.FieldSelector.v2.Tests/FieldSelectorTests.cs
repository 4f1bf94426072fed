/*
 * Drives the field picker of FieldSelector. The picker opens modally through ShowFieldSelector. A
 * Windows Forms timer finds its DynamicForm and sends one button a left click through WndProc,
 * then the tests check SelectedField and SelectedIndex. IsOkArea is checked for several layouts,
 * including one written to a new TecData.xml. The constructor copies the shipped Tecno and Wsc
 * files into a folder of its own and points PrinefenIni at it, and Dispose points it back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using Xunit;

namespace RalneVo.FieldSelector.v2.Tests
{
    /// <summary>
    /// The picker on the shipped machine (its mirror field M 3000 mm from N) with one fictitious
    /// field added, all in a folder of its own.
    /// </summary>
    public class FieldSelectorTests : IDisposable
    {
        /// <summary>
        /// The folder holds the Albatros\System copies used by the constructor and is where Dispose
        /// points PrinefenIni back.
        /// </summary>
        private readonly string _shipped = Path.GetDirectoryName(typeof(PrinefenIni).Assembly.Location);

        public FieldSelectorTests()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fieldselectortest" + System.Guid.NewGuid().ToString("N"));
            // Only Tecno and Wsc are copied. The FictitiousFields.xml written afterwards replaces
            // any shipped copy of that file.
            foreach (string dir in new[] { "Tecno", "Wsc" })
            {
                Directory.CreateDirectory(Path.Combine(folder, "System", dir));
                foreach (string file in Directory.GetFiles(Path.Combine(_shipped, "Albatros", "System", dir)))
                    File.Copy(file, Path.Combine(folder, "System", dir, Path.GetFileName(file)), true);
            }
            File.WriteAllText(Path.Combine(folder, "tpaIni.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><tpaIni><TecnoPassAPerTe><pathconfigfiles>" + folder + "</pathconfigfiles></TecnoPassAPerTe></tpaIni>");
            // P1 is number 100, a mirror field 500 mm along X from M_Field.
            File.WriteAllText(Path.Combine(folder, "System", "Tecno", "FictitiousFields.xml"),
                "<FictitiousFields><Field Name=\"P1\" Value=\"100\" SimilFields=\"M_Field\" OffsetX=\"500\" OffsetY=\"0\" OffsetZ=\"0\" PullingReferences=\"0\" MirrorField=\"1\" RealReferences=\"0\" /></FictitiousFields>");
            // xUnit builds a new instance for each test, so each test gets a fresh folder and its
            // own changes to TecData.xml.
            PrinefenIni.ChangePrinefenIniDirectory(folder);
        }

        public void Dispose()
        {
            PrinefenIni.ChangePrinefenIniDirectory(_shipped);
        }

        /// <summary>
        /// A click of the left mouse button on the control, as the window system hands it on.
        /// </summary>
        private static void Click(Control control)
        {
            // WndProc is protected on Control, so it is reached by reflection. Calling it hands
            // the message straight to the control, with no real mouse.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // The low word holds x and the high word holds y. A 80 x 30 button gives (15 << 16) |
            // 40, its centre.
            IntPtr point = (IntPtr)(((control.Height / 2) << 16) | (control.Width / 2));
            // The press carries 1, the left button flag, in wParam; the release carries 0.
            foreach (int msg in new[] { 0x201, 0x202 })      // WM_LBUTTONDOWN, WM_LBUTTONUP
                wndProc.Invoke(control, new object[] { Message.Create(control.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), point) });
        }

        /// <summary>
        /// Opens the picker and, once it shows, clicks the first of its buttons that fits.
        /// </summary>
        private static DialogResult Pick(FieldSelector selector, Func<Button, bool> which)
        {
            // This is the Windows Forms timer. Its ticks run on the UI thread inside the modal
            // picker's message loop, so it fires while ShowFieldSelector is still blocking.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Until the picker is visible the tick returns and tries again 50 ms later.
                Form picker = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DynamicForm");
                if (picker == null)
                    return;
                // The timer is stopped before the click, so a later tick can't click again while
                // the picker closes.
                timer.Stop();
                // Buttons are looked for on the form and one level of containers down. First
                // throws when none fits.
                Button button = picker.Controls.Cast<Control>()
                    .SelectMany(c => c is Button ? new[] { c } : c.Controls.Cast<Control>())
                    .OfType<Button>().First(which);
                Click(button);
            };
            timer.Start();
            try
            {
                return selector.ShowFieldSelector();
            }
            finally
            {
                // The timer is disposed once the picker returns, also when it throws.
                timer.Dispose();
            }
        }

        [Fact]
        public void TheSelectorReturnsTheFieldTheUserPicks()
        {
            FieldSelector selector = new FieldSelector(FieldSelector.FieldsType.FourFieldsXWithoutY1WithAT);

            // The button's Tag starts with the field name and its index, here M/ and 13. The test
            // expects both back as SelectedField and SelectedIndex.
            Assert.Equal(DialogResult.OK, Pick(selector, b => b.Tag.ToString().StartsWith("M/;13;")));
            Assert.Equal("M/", selector.SelectedField);
            Assert.Equal(13, selector.SelectedIndex);
        }

        [Fact]
        public void AFictitiousFieldIsPickedWithItsNumber()
        {
            FieldSelector selector = new FieldSelector(FieldSelector.FieldsType.All);

            // The fictitious field's button is found by its text. Its index is the Value 100 from
            // FictitiousFields.xml.
            Assert.Equal(DialogResult.OK, Pick(selector, b => b.Text == "P1"));
            Assert.Equal("P1", selector.SelectedField);
            Assert.Equal(100, selector.SelectedIndex);
        }

        [Fact]
        public void TheAreasOfTheLayoutAndTheFictitiousFieldsAreValidNames()
        {
            // The two-X layout accepts N, S and the fictitious P1, but not M/.
            FieldSelector twoX = new FieldSelector(FieldSelector.FieldsType.TwoXFieldsWithoutY1WithoutAT);
            Assert.True(twoX.IsOkArea("N"));
            Assert.True(twoX.IsOkArea("S"));
            Assert.True(twoX.IsOkArea("P1"));
            Assert.False(twoX.IsOkArea("M/"));

            // The one-Y layout with Y1 accepts M and refuses M/ and S.
            FieldSelector oneY = new FieldSelector(FieldSelector.FieldsType.OneFieldYWithY1);
            Assert.True(oneY.IsOkArea("M"));
            Assert.False(oneY.IsOkArea("M/"));
            Assert.False(oneY.IsOkArea("S"));
        }

        [Fact]
        public void TheOneYLayoutWithY1OpensOnAMachineWithAngleFields()
        {
            // A field template with name, X offset, Y offset and kind 0.
            string field = "<Field FieldName=\"{0}\"><OffsetX>{1}</OffsetX><OffsetY>{2}</OffsetY><FieldKind>0</FieldKind></Field>";
            // Replaces the copied TecData.xml with machine 1. Group 1 holds N, T, A and M along X
            // at Y 0, and group 2 holds N and M at Y 1500.
            File.WriteAllText(Path.Combine(PrinefenIni.GetDirTecno(), "TecData.xml"),
                "<TechnologicalParameters><LineParameters><MachineParameters Machine=\"1\"><MachineFields Index=\"1\" PushingReference=\"0\">"
                + string.Format(field, "N", 0, 0) + string.Format(field, "T", 1000, 0) + string.Format(field, "A", 2000, 0) + string.Format(field, "M", 3000, 0)
                + "</MachineFields><MachineFields Index=\"2\" PushingReference=\"0\">" + string.Format(field, "N", 0, 1500) + string.Format(field, "M", 3000, 1500)
                + "</MachineFields></MachineParameters></LineParameters></TechnologicalParameters>");

            FieldSelector oneY = new FieldSelector(FieldSelector.FieldsType.OneFieldYWithY1);
            // On this machine the test expects M1 to be accepted and A refused.
            Assert.True(oneY.IsOkArea("M1"));
            Assert.False(oneY.IsOkArea("A"));
        }
    }
}
