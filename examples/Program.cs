// One small example per library; the first argument picks which one runs.
using System;
using System.Linq;
using System.Reflection;

namespace Examples
{
    public static class Program
    {
        /// <summary>
        /// The value-editor case runs a WinForms form, which needs a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // No argument, or an unknown one, falls through to the usage text and exit code 2.
            switch (args.Length > 0 ? args[0] : "")
            {
                // Needs four more arguments, and fewer throw IndexOutOfRangeException; the last
                // two values passed to GetCompany are fixed here.
                case "finstat":
                    // finstat <ico> <apiUrl> <apiKey> <privateKey>
                    Console.WriteLine(new ElreNo.FinstatClient().GetCompany(args[1], args[2], args[3], args[4], "1", "examples"));
                    return 0;
                case "sgn":
                    // sgn <Method> <args...>: calls the SgnClass method as a COM client would
                    var sgn = new OnSignClass.SgnClass();
                    // The lookup is by name only: an overloaded name throws
                    // AmbiguousMatchException, and an unknown one gives null, which then fails at
                    // GetParameters.
                    MethodInfo method = typeof(OnSignClass.SgnClass).GetMethod(args[1]);
                    // Argument i + 2 is converted to the type of parameter i, so "sgn Foo 5"
                    // passes 5 as an int to a Foo(int); surplus arguments are ignored and missing
                    // ones throw.
                    object[] values = method.GetParameters()
                        .Select((p, i) => Convert.ChangeType(args[i + 2], p.ParameterType)).ToArray();
                    // Invoke gives null for a void method, hence the fallback text.
                    Console.WriteLine(method.Invoke(sgn, values) ?? "(no return value)");
                    return 0;
                case "value-editor":
                    // value-editor: a form with a ValueEditorControl; prints every new value
                    var editor = new DemosCommonCode.CustomControls.ValueEditorControl
                    {
                        Dock = System.Windows.Forms.DockStyle.Fill, ValueName = "Brightness", ValueUnitOfMeasure = "%",
                        MinValue = -100, MaxValue = 100, Step = 5, DefaultValue = 0
                    };
                    editor.ValueChanged += (s, e) => Console.WriteLine(editor.Value);
                    var form = new System.Windows.Forms.Form { Text = "value-editor", ClientSize = new System.Drawing.Size(340, 100) };
                    form.Controls.Add(editor);
                    System.Windows.Forms.Application.Run(form);
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples finstat <ico> <apiUrl> <apiKey> <privateKey>\n" +
                        "       Examples sgn <Method> <args...>\n" +
                        "       Examples value-editor");
                    return 2;
            }
        }
    }
}
