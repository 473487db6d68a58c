using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MovieInfoDownloader.Tests
{
    // Reaches the forms' private controls and handlers, as their own code does.
    static class FormsHelper
    {
        /// <summary>
        /// Both instance and static members, public and not, because the controls are private
        /// fields and the handlers are private methods.
        /// </summary>
        const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object obj, string name)
        {
            // GetField returns null for an unknown name, which ends in a NullReferenceException. A
            // wrong T throws InvalidCastException.
            return (T)obj.GetType().GetField(name, ALL).GetValue(obj);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            // An overloaded name makes GetMethod throw AmbiguousMatchException. Exceptions from
            // the method arrive wrapped in TargetInvocationException.
            return obj.GetType().GetMethod(name, ALL).Invoke(obj, args);
        }

        // Acts on the next modal dialog (a form or a message box) once it is open, from inside its message loop.
        public static void WhenDialogOpens(Action<Form> act)
        {
            // Forms already open are noted, so the dialog is the first new modal, visible form.
            List<Form> open = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                open.Add(form);
            }
            // A Forms timer ticks through the message loop, so it keeps firing inside the dialog's
            // nested loop, every 50 ms.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!open.Contains(form) && form.Modal && form.Visible)
                    {
                        // Disposed before acting, so it cannot fire again while the action runs,
                        // for example while it opens another dialog.
                        timer.Dispose();
                        act(form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        // Runs the action with the thread's culture set to the given one (a comma-decimal one, say), then puts it back.
        public static void InCulture(string name, Action act)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try
            {
                act();
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the culture set for
                // later tests on this thread.
                CultureInfo.CurrentCulture = culture;
            }
        }

        // Clicks the button of a dialog that has the given text ("OK", "Cancel", "Yes", "No").
        public static void Click(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                // Mnemonic markers ("&OK") are removed before comparing. Nested containers are
                // searched depth-first.
                if (control is Button && control.Text.Replace("&", "") == text)
                {
                    ((Button)control).PerformClick();
                    return;
                }
                Click(control, text);
            }
        }

        // The text of a message box (Mono draws it, so it is read from the box's fields).
        public static string MessageOf(Form box)
        {
            // All private string fields are joined with "|", so callers test the result with
            // Contains.
            return string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)));
        }
    }
}
