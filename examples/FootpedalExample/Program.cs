/*
 * Runs the pedal page as a stand-alone dialog. Name=value arguments are mapped by HIDKeyMapper
 * into configuration keys. HIDXmlGenerator turns the control-specific ones into XML, and the three
 * command keys become ints, which together fill the CONFIGURATION_DATA handed to FootpedalControl.
 * After OK, the edited record is read back and printed raw, then split into pairs again and mapped
 * back to layout names for printing. Closing the dialog any other way prints nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TalraLio.AldeTo;
using TalraLio.AldeTo.Configuration;
using TalraLio.Interop2;

namespace FootpedalExample
{
    /// <summary>
    /// Does the host's part: layout values from the arguments (name=value) become a configuration,
    /// the pedal page edits it, and on OK the saved configuration is printed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            HIDKeyMapper mapper = new HIDKeyMapper();
            HIDXmlGenerator generator = new HIDXmlGenerator();
            // The split limit of 2 keeps any further '=' inside the value. An argument with no '='
            // gives a one-element array, so pair[1] throws and the program stops.
            IDictionary<string, object> values = mapper.ToConfiguration(args
                .Select(arg => arg.Split(new[] { '=' }, 2))
                .Select(pair => new KeyValuePair<string, object>(pair[0], pair[1])));

            // The current XML passed is empty, so nothing from an earlier configuration is merged
            // in. Only the control-specific values filtered here shape the info.
            CONFIGURATION_DATA config = new CONFIGURATION_DATA
            {
                ControlDeviceSpecificInfo = generator.GetXmlFromValues(
                    values.Where(pair => generator.IsControlSpecificInfoKey(pair.Key)).ToDictionary(pair => pair.Key, pair => pair.Value), ""),
                FP_LButton = Command(values, "FP_LButton"),
                FP_TButton = Command(values, "FP_TButton"),
                FP_RButton = Command(values, "FP_RButton")
            };

            FootpedalControl page = new FootpedalControl();
            // Loading happens before the form is built, so the page's combos and check boxes
            // already show config when the dialog opens.
            page.SetConfiguration(ref config);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The client area is the page's size at this point plus the button's height, so the
            // page sits above the OK button docked at the bottom.
            Form form = new Form { Text = "Foot pedal", AcceptButton = ok, ClientSize = new System.Drawing.Size(page.Width, page.Height + ok.Height) };
            form.Controls.Add(page);
            form.Controls.Add(ok);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Writes the edited commands and the rebuilt control-specific XML back into the same
            // struct.
            page.GetConfiguration(ref config);
            Console.WriteLine("FP_LButton=" + config.FP_LButton);
            Console.WriteLine("FP_TButton=" + config.FP_TButton);
            Console.WriteLine("FP_RButton=" + config.FP_RButton);
            Console.WriteLine(config.ControlDeviceSpecificInfo);
            // ToLayout maps only the keys present in its input, so the three commands are added to
            // the pairs read from the XML before mapping back.
            List<KeyValuePair<string, object>> saved = generator.GetValuesFromXml(config.ControlDeviceSpecificInfo);
            saved.Add(new KeyValuePair<string, object>("FP_LButton", config.FP_LButton));
            saved.Add(new KeyValuePair<string, object>("FP_TButton", config.FP_TButton));
            saved.Add(new KeyValuePair<string, object>("FP_RButton", config.FP_RButton));
            foreach (KeyValuePair<string, object> pair in mapper.ToLayout(saved))
            {
                Console.WriteLine(pair.Key + "=" + pair.Value);
            }
        }

        private static int Command(IDictionary<string, object> values, string key)
        {
            // A missing key gives command 0. A present value must already be a boxed int, as the
            // mapper produces for these keys (the tests turn "14" into 14); otherwise the cast
            // throws.
            return values.ContainsKey(key) ? (int)values[key] : 0;
        }
    }
}
