/*
 * Shows the application's forms, views and message boxes, mostly as modal dialogs owned by the
 * active or last visible form. CreateDialog wraps a Control in a ViewDialog. ShowDialog and Show
 * choose an owner, raise the static DialogShowing event so handlers can change or cancel it, and
 * defer any non-Normal window state to the form's Load event through an attached property that
 * form_Load reads back. The message-box helpers build a GarvanexMessageBoxViewModel, host it in a
 * view through ShowDialogView, and read the result from the view model once the modal call
 * returns. The DoWithUiProgressAsync overloads show a marquee dialog through ShowDialogAsync while
 * a task runs, then close it and return the task's own result or rethrow its exception.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Properties;
using Garvanex.Views;
using DevExpress.Data.Linq;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// UI messages and dialogs. 
    /// </summary>
    public static class DialogUtils
    {
        /// <summary>
        /// Name of WindowStateAttachedProperty property
        /// </summary>
        private const string WindowStateAttachedProperty = "WindowState";
        /// <summary>
        /// Passed to DialogShowing before a form is shown. A handler may set Cancel to skip
        /// showing, or replace Owner, which starts as the result of FindActiveForm.
        /// </summary>
        public class DialogShowingEventArgs : System.ComponentModel.CancelEventArgs
        {
            public DialogShowingEventArgs(Form form)
            {
                this.Form = form;
            }
            public Form Form { get; private set; }
            public IWin32Window Owner { get; set; }
        }

        /// <summary>
        /// Raised only by ShowDialog, after the modal call returns or after a handler cancelled the
        /// show.
        /// </summary>
        public class DialogProcessedEventArgs : EventArgs
        {
            public DialogProcessedEventArgs(Form form, bool shown)
            {
                this.Form = form;
                this.IsShown = shown;
            }
            public Form Form { get; private set; }

            /// <summary>
            /// True if the dialog was shown
            /// </summary>
            public bool IsShown { get; private set; }
        }


        /// <summary>
        /// Creates a dialog hosting the view.
        /// </summary>
        public static ViewDialog CreateDialog(Control view, DialogOptions dialogOptions = null)
        {
            // Null options fall back to DialogOptions.Default, so callers can omit them.
            if (dialogOptions == null)
                dialogOptions = DialogOptions.Default;

            // The taskbar button is forced on when no forms are open. For example, a dialog shown
            // at startup with ShowInTaskBar false still gets an entry, because OpenForms.Count is
            // 0.
            bool showInTaskBar = dialogOptions.ShowInTaskBar || (Application.OpenForms.Count == 0);

            // The dialog's AutoSize follows the view's own setting, and TargetScreen comes from
            // the options.
            return new ViewDialog
            {
                Control = view,
                StartPosition = dialogOptions.FormStartPosition,
                ShowInTaskbar = showInTaskBar,
                AutoSize = view.AutoSize,
                TargetScreen = dialogOptions.Screen
            };
        }

        public static event EventHandler<DialogProcessedEventArgs> DialogProcessed;

        public static event EventHandler<DialogShowingEventArgs> DialogShowing;

        /// <summary>
        /// Returns IntPtr.Zero when no form of this application is active, such as when another
        /// application has focus.
        /// </summary>
        public static IntPtr GetActiveFormHandle()
        {
            var form = Form.ActiveForm;
            return form == null ? IntPtr.Zero : form.Handle;
        }

        /// <summary>
        /// A Yes/No confirmation built from resource strings; the DialogResultEx from
        /// ShowConfirmation is converted to a plain DialogResult.
        /// </summary>
        public static DialogResult ShowApplyChanges()
        {
            return (DialogResult)ShowConfirmation(Garvanex.Properties.Resources.DialogUtils_ShowApplyChanges_Qestion, Garvanex.Properties.Resources.DialogUtils_ShowApplyChanges_Info, Garvanex.Properties.Resources.DialogUtils_ShowApplyChanges_Caption);
        }

        public static DialogResultEx ShowConfirmation(string question, string info, string caption, MessageBoxIcon icon = MessageBoxIcon.Question, string id = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Confirmations always get a taskbar entry and default to the first button, Yes.
            // Through ShowMessageBox, the token can close the box before the user answers.
            return ShowMessageBox(caption, question, info, MessageBoxButtons.YesNo, icon, MessageBoxDefaultButton.Button1, id, showInTaskBar: true, cancellationToken: cancellationToken);
        }


        public static DialogResult ShowDialog(Form form, FormWindowState windowState = FormWindowState.Normal)
        {
            // The owner defaults to the active form, or to the last visible open form when none is
            // active.
            Form activeForm = FindActiveForm();
            var args = new DialogShowingEventArgs(form)
                       {
                           Owner = activeForm
                       };
            // Handlers run before anything on the form is changed, so a cancelled show leaves the
            // form untouched.
            OnDialogShowing(args);
            if (!args.Cancel)
            {
                // The requested state is stored on the form and applied in its Load handler, just
                // before the form is first displayed. form_Load removes the handler again, so
                // repeated shows do not stack subscriptions.
                if (windowState != FormWindowState.Normal)
                {
                    AttachedProperty.SetAttachedProperty(form, WindowStateAttachedProperty, windowState);
                    form.Load += form_Load;
                }
                if (args.Owner != null)
                    form.ShowDialog(args.Owner);
                else
                {
                    // Without an owner, CenterParent has nothing to center on, so it is switched
                    // to CenterScreen; the change to StartPosition stays on the form.
                    if (form.StartPosition==FormStartPosition.CenterParent)
                        form.StartPosition=FormStartPosition.CenterScreen;

                 form.ShowDialog();       
                }
            }
            // DialogProcessed is raised in both cases, with IsShown false when the show was
            // cancelled. The returned DialogResult is then whatever the form already held, which
            // is None for a fresh form.
            OnDialogProcessed(new DialogProcessedEventArgs(form, !args.Cancel));
            return form.DialogResult;
        }

        /// <summary>
        /// Shows the form modally from a continuation. The caller gets the pending task back at the
        /// first await and can start its own work while the dialog runs. Unlike ShowDialog, this
        /// passes no owner and raises neither DialogShowing nor DialogProcessed.
        /// </summary>
        public async static Task<DialogResult> ShowDialogAsync(Form form, FormWindowState windowState = FormWindowState.Normal)
        {
            await Task.Yield(); // make sure to show dialog AFTER returning control to caller

            // If the caller disposed the form before this continuation ran, ShowDialog would throw
            // ObjectDisposedException, so the last result is returned instead.
            if (form.IsDisposed)
            { // we can check this only after await
                return form.DialogResult;
            }

            if (windowState != FormWindowState.Normal)
            {
                AttachedProperty.SetAttachedProperty(form, WindowStateAttachedProperty, windowState);
                form.Load += form_Load;
            }
            // ShowDialog runs a nested message loop. Other continuations on the UI thread, such as
            // a caller awaiting its task, keep running while the dialog is open.
            return form.ShowDialog();
        }

        /// <summary>
        /// Shows progress dialog and waits for async task to complete.
        /// </summary>
        /// <typeparam name="T">Type of the inner tasks return type</typeparam>
        /// <param name="task">Task that will be awaited</param>
        /// <param name="text">Text to display on progress dialog</param>
        /// <param name="marqueeText">Text that shows marquee animation over progress dialog</param>
        public async static Task<T> DoWithUiProgressAsync<T>(this Task<T> task, string text, string marqueeText)
        {
            // The view model is marked as neither cancellable nor closable by the user; only the
            // Close call below ends it.
            var marqueeProgressViewModel = new MarqueeProgressViewModel
                                       {
                                           Caption = text,
                                           MarqueeText = marqueeText,
                                           IsCancellable = false,
                                           CanClose = false
                                       };
            var marqueeProgressView = new MarqueeProgressView
                                  {
                                      ViewModel = marqueeProgressViewModel
                                  };
         

            // The using disposes the dialog only after dialogTask has completed, that is, after
            // the modal call has returned.
            using (var dialog = CreateDialog(marqueeProgressView))
            {
                dialog.MaximizeBox = false;

                // The dialog takes the icon of the active or last visible form, if there is one.
                var mainform = FindActiveForm();
                if (mainform != null)
                    dialog.Icon = mainform.Icon;

                // Started before awaiting the task. ShowDialogAsync yields first, so the dialog
                // opens when control returns to the message loop at the await below.
                var dialogTask = ShowDialogAsync(dialog);

                try
                {
                    // Failures are swallowed here only so that the dialog is always closed; the
                    // final await rethrows them.
                    await task;
                }
                catch
                {
                    // we don't care here
                }
                // The view model is closed before dialogTask is awaited. That await waits for the
                // modal ShowDialog to return before the using block disposes the form.
                marqueeProgressViewModel.Close();
                await dialogTask;
                // Awaiting the finished task again returns its result, or rethrows the exception
                // swallowed above, once the dialog is gone. A cancelled task surfaces as
                // TaskCanceledException.
                return await task;
            }

        }

        /// <summary>
        /// With a source, the dialog is cancellable, and a user cancel cancels the source. A null
        /// source gives a non-cancellable dialog that follows the same flow.
        /// </summary>
        public async static Task<T> DoWithUiProgressAsync<T>(this Task<T> task, string text, string marqueeText, CancellationTokenSource cancellationTokenSource)
        {
          

            bool isCancellable = cancellationTokenSource != null;

            var marqueeProgressViewModel = new MarqueeProgressViewModel
                                       {
                                           Caption = text,
                                           MarqueeText = marqueeText,
                                           IsCancellable = isCancellable,
                                           CanClose = false
                                       };

            // While the task runs, CanClose is false, so every close attempt is vetoed. If
            // IsCancelled is set when a close is attempted, the source is cancelled first so the
            // task can stop, but the dialog stays open until the task finishes.
            EventHandler<ClosingEventArgs> closingHandler = (sender, e) =>
                                                {
                                                if (marqueeProgressViewModel.IsCancelled)
                                                if (cancellationTokenSource != null)
                                                    cancellationTokenSource.Cancel();

                                                   e.Cancel = !marqueeProgressViewModel.CanClose;
                                                };
            marqueeProgressViewModel.Closing += closingHandler;

            var marqueeProgressView = new MarqueeProgressView
                                  {
                                      ViewModel = marqueeProgressViewModel
                                  };

            using (var dialog = CreateDialog(marqueeProgressView))
            {
                dialog.MaximizeBox = false;

                var mainform = FindActiveForm();
                if (mainform != null)
                    dialog.Icon = mainform.Icon;

                var dialogTask = ShowDialogAsync(dialog);

                try
                {
                    await task;
                }
                catch
                {
                }
                finally
                {
                    // Removing the veto and setting CanClose in finally lets the Close below go
                    // through, whether the task succeeded or failed.
                    marqueeProgressViewModel.Closing -= closingHandler;

                    marqueeProgressViewModel.CanClose = true;
                }
                marqueeProgressViewModel.Close();
                await dialogTask;
                // As in the first overload, the second await yields the result or rethrows the
                // task's failure after the dialog is closed.
                return await task;
            }
        }

        /// <summary>
        /// Shows progress dialog and waits for async task to complete. Allows the user to cancel the operation
        /// </summary>
        /// <param name="task">Task that will be awaited</param>
        /// <param name="text">Text to display on progress dialog</param>
        /// <param name="marqueeText">Text that shows marquee animation over progress dialog</param>
        /// <param name="cancellationTokenSource">Source cancelled when the user cancels the dialog</param>
        public async static Task DoWithUiProgressAsync(this Task task, string text, string marqueeText, CancellationTokenSource cancellationTokenSource)
        {
            

            bool isCancellable = cancellationTokenSource != null;

            var marqueeProgressViewModel = new MarqueeProgressViewModel
            {
                Caption = text,
                MarqueeText = marqueeText,
                IsCancellable = isCancellable,
                CanClose = false
            };

            // The same veto as in the generic overload: close attempts are refused until CanClose
            // is set after the task ends.
            EventHandler<ClosingEventArgs> closingHandler = (sender, e) =>
            {
                if (marqueeProgressViewModel.IsCancelled)
                    if (cancellationTokenSource != null)
                        cancellationTokenSource.Cancel();

                e.Cancel = !marqueeProgressViewModel.CanClose;
            };
            marqueeProgressViewModel.Closing += closingHandler;

            var marqueeProgressView = new MarqueeProgressView
            {
                ViewModel = marqueeProgressViewModel
            };

            using (var dialog = CreateDialog(marqueeProgressView))
            {
                dialog.MaximizeBox = false;

                var mainform = FindActiveForm();
                if (mainform != null)
                    dialog.Icon = mainform.Icon;

                var dialogTask = ShowDialogAsync(dialog);

                try
                {
                    await task;
                }
                catch
                {
                }
                finally
                {
                    marqueeProgressViewModel.Closing -= closingHandler;

                    marqueeProgressViewModel.CanClose = true;
                }
                // The view model is closed, then the method waits for the modal loop to exit
                // before the using block disposes the dialog.
                marqueeProgressViewModel.Close();
                await dialogTask;
                // Rethrows any failure of the task that the catch above swallowed.
                await task;
            }
        }


        /// <summary>
        /// Display Control.<see cref="Control"/> as modal dialog box.
        /// </summary>
        /// <returns>Result of the dialog box</returns>
        public static ViewDialogResult ShowDialogView(Control view, DialogOptions dialogOptions = null)
        {
            // A single options object supplies both the dialog settings and the window state
            // passed to ShowDialog.
            if (dialogOptions == null)
                dialogOptions = DialogOptions.Default;

            using (var form = CreateDialog(view, dialogOptions))
            {
                // This goes through ShowDialog's event path, so a DialogShowing handler can cancel
                // it; form.Result is then read from a dialog that was never shown.
                ShowDialog(form, dialogOptions.FormWindowState);
                // The view is detached before the using block disposes the form. Disposing a Form
                // disposes its child controls, so this keeps the view usable for the caller.
                view.Parent = null;
                return form.Result;
            }
        }

     

        public static void ShowView(Control view, DialogOptions dialogOptions = null)
        {
            if (dialogOptions == null)
                dialogOptions = DialogOptions.Default;

            // Modeless: the call returns at once and the created dialog is not disposed here;
            // WinForms disposes a modeless form when it is closed.
            Show(CreateDialog(view, dialogOptions), dialogOptions.FormWindowState);
        }

        public static void Show(Form form, FormWindowState windowState = FormWindowState.Normal)
        {
            // Owner, event and window-state handling are the same as in ShowDialog, but Show
            // returns immediately and DialogProcessed is not raised.
            Form activeForm = FindActiveForm();
            var args = new DialogShowingEventArgs(form)
                       {
                           Owner = activeForm
                       };
            OnDialogShowing(args);
            if (!args.Cancel)
            {
                if (windowState != FormWindowState.Normal)
                {
                    AttachedProperty.SetAttachedProperty(form, WindowStateAttachedProperty, windowState);
                    form.Load += form_Load;
                }
                if (args.Owner != null)
                    form.Show(args.Owner);
                else
                {
                    if (form.StartPosition == FormStartPosition.CenterParent)
                        form.StartPosition = FormStartPosition.CenterScreen;
                    form.Show();
                }
            }
        }

        public static DialogResult ShowError(string text)
        {
            // The resource error string serves as both header and caption.
            return ShowError(text, Garvanex.Properties.Resources.DialogUtils_Error, Garvanex.Properties.Resources.DialogUtils_Error);
        }


        public static DialogResult ShowError(Exception exception, bool ignore)
        {
            // GarvanexException messages are meant for the user, so a plain error box is shown in
            // place of the Abort/Retry/Ignore exception dialog.
            if (ignore && exception is GarvanexException)
            { // for exception do not ask user to go further
                return ShowError(exception.Message, Garvanex.Properties.Resources.DialogUtils_Error, Garvanex.Properties.Resources.DialogUtils_Error);
            }

            return ShowExceptionDialog(exception);
        }

        /// <param name="text">Primary text</param>
        /// <param name="header">Header text</param>
        /// <param name="caption">Caption of message</param>
        public static DialogResult ShowError(string text, string header, string caption)
        {
            // An OK button with the error icon in Warning mode; the DialogResultEx is converted to
            // a plain DialogResult.
            return (DialogResult)ShowMessageBox(caption, header, text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, mode: GarvanexMessageBoxViewModel.MessageBoxMode.Warning);
        }


        public static DialogResult ShowExceptionDialog(Exception e, string title = null)
        {
            // Retry (Button2) is the default. Info stacks an intro line, the message, a second
            // resource line and the stack trace, each followed by an empty line. For an exception
            // that was never thrown, StackTrace is null and string.Join writes it as empty. The
            // first DialogOptions argument, the taskbar flag, is true.
            var vm = new GarvanexMessageBoxViewModel(null, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2)
                     {
                         Caption = title ?? Garvanex.Properties.Resources.Dialog_Caption_Error,
                         Header = e.Message,
                         Info = string.Join(Environment.NewLine,
                             Garvanex.Properties.Resources.DialogUtils_Exception_Info_Text1, "",
                             e.Message, "",
                             Garvanex.Properties.Resources.DialogUtils_Exception_Info_Text2, "",
                             e.StackTrace, ""),
                         Mode = GarvanexMessageBoxViewModel.MessageBoxMode.Warning
                     };
            ShowDialogView(new GarvanexMessageBoxView2 { ViewModel = vm }, new DialogOptions(true, FormStartPosition.CenterParent));
            // The result is read from the view model after the modal view has returned.
            return vm.DialogResult;
        }

        public static DialogResultEx ShowInformation(string header, string text, string caption, MessageBoxIcon icon = MessageBoxIcon.Information, string id = null)
        {
            // Information boxes always get a taskbar entry; id is passed through to the view
            // model.
            return ShowMessageBox(caption, header, text, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, id, showInTaskBar: true);
        }

        public static DialogResultEx ShowMessageBox(string caption, string header, string text, MessageBoxButtons buttons, MessageBoxIcon icon,
                                                    MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, string id = null, GarvanexMessageBoxViewModel.MessageBoxMode mode = GarvanexMessageBoxViewModel.MessageBoxMode.None,
                                                    System.Collections.Generic.IDictionary<DialogResult, string> buttonCaptions = null, bool showInTaskBar = false,
                                                    CancellationToken cancellationToken = default(CancellationToken))
        {
            // Captured on the calling thread because the cancellation callback can run on
            // whichever thread cancels the token; the close is handed to Helpers.Post with this
            // context.
            var syncContext = SynchronizationContext.Current;
            // ToUi is applied only to non-null strings, so a null caption, header or text stays
            // null.
            var vm = new GarvanexMessageBoxViewModel(id, buttons, icon, defaultButton, buttonCaptions)
                     {
                         Caption = caption == null ? null : caption.ToUi(),
                         Header = header == null ? null : header.ToUi(),
                         Info = text == null ? null : text.ToUi(),
                         Mode = mode
                     };
            
            // A token that is already cancelled runs the callback at once during Register.
            // Disposing the registration after the modal call returns stops a later cancellation
            // from reaching this message box.
            using (cancellationToken.Register(() => { Helpers.Post(syncContext, () => { vm.Close(); }); }))
            {
                return ShowMessage(vm, showInTaskBar);
            }
        }

        public static DialogResult ShowMessageBox2(string caption, string header, string text, MessageBoxButtons buttons, MessageBoxIcon icon,
                                                    GarvanexMessageBoxViewModel.MessageBoxMode mode = GarvanexMessageBoxViewModel.MessageBoxMode.None, System.Collections.Generic.IDictionary<DialogResult, string> buttonCaptions = null,
                                                    bool showExpand = true, bool showInTaskBar = false
                                                    )
        {
            // Unlike ShowMessageBox, texts are passed as given without ToUi, the default button is
            // always the first, and GarvanexMessageBoxView2's expand button can be hidden.
            return (DialogResult)ShowMessage2(
                                              new GarvanexMessageBoxViewModel(null, buttons, icon, MessageBoxDefaultButton.Button1,buttonCaptions)
                                              {
                                                  Caption = caption,
                                                  Header = header,
                                                  Info = text,
                                                  Mode = mode
                                              },showExpand, showInTaskBar);
        }

        public static DialogResult ShowMessageBox3(string caption, string header, string text,Control details, MessageBoxButtons buttons, MessageBoxIcon icon,
                                           GarvanexMessageBoxViewModel.MessageBoxMode mode = GarvanexMessageBoxViewModel.MessageBoxMode.None,
                                           System.Collections.Generic.IDictionary<DialogResult, string> buttonCaptions = null, bool showExpand = true, bool showInTaskBar = false,
                                           bool autosize = false)
        {

            var vm = new GarvanexMessageBoxViewModel(null, buttons, icon, MessageBoxDefaultButton.Button1, buttonCaptions)
            {
                Caption = caption,
                Header = header,
                Info = text,
                Mode = mode
            };

            var infoView=new GarvanexMessageBoxView3 {ViewModel = vm,DetailsControl=details,ShowExpand = showExpand};

            // With autosize false, the view's preferred size for an unconstrained layout
            // (Size.Empty) becomes its minimum size and auto-sizing is turned off, so the dialog
            // starts no smaller than its content needs.
            if (!autosize)
            {
                infoView.MinimumSize = infoView.GetPreferredSize(System.Drawing.Size.Empty);
                infoView.AutoSize = false;
            }

            ShowDialogView(infoView, new DialogOptions(showInTaskBar, FormStartPosition.CenterParent));
            
            return vm.DialogResult;
        }
        public static DialogResult ShowQuestion(string header, bool cancel = true, GarvanexSimpleInfoViewModel infoViewModel = null)
        {
            // A header-only question: the caption falls back to the resource question string in
            // the other overload.
            return ShowQuestion(header, null, null, cancel, null, infoViewModel);
        }

        public static DialogResult ShowQuestion(string header, string question, string caption = null, bool cancel = true, string id = null, GarvanexSimpleInfoViewModel infoViewModel = null)
        {
            // cancel chooses YesNoCancel over YesNo, and ShowMessage is called with the taskbar
            // flag false.
            return (DialogResult)ShowMessage(
                                             new GarvanexMessageBoxViewModel(id, cancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                             {
                                                 Caption = caption ?? Garvanex.Properties.Resources.DialogUtils_Question,
                                                 Header = header, Info = question,
                                                 Mode = GarvanexMessageBoxViewModel.MessageBoxMode.None,
                                                 InfoViewModel = infoViewModel
                                             }
                                             );
        }

        public static DialogResult ShowWarning(string text)
        {
            // The warning resource string serves as both caption and header.
            return (DialogResult)ShowMessageBox(Garvanex.Properties.Resources.DialogUtils_Warning, Garvanex.Properties.Resources.DialogUtils_Warning, text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }


        public static DialogResult ShowWarning(string header, string text, string caption)
        {
            return (DialogResult)ShowMessageBox(caption, header, text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Find active form or last visible one.
        /// </summary>
        public static Form FindActiveForm()
        {
            // Form.ActiveForm is null when another application has focus. The OpenForms check also
            // rejects an active form that is no longer listed as open.
            Form form = Form.ActiveForm;
            if (form == null || !Application.OpenForms.Cast<Form>().Contains(form))
                form = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible);
            return form;
        }

        private static void form_Load(object sender, EventArgs e)
        {
            // Runs once per subscription: it unsubscribes first, then applies the stored value
            // only if it is a FormWindowState, so a missing or wrongly typed value leaves the
            // window state unchanged.
            var form = (Form)sender;
            form.Load -= form_Load;
            object attachedProperty = AttachedProperty.GetAttachedProperty(form, WindowStateAttachedProperty);
            if (attachedProperty is FormWindowState)
            {
                var windowState = (FormWindowState)attachedProperty;
                form.WindowState = windowState;
            }
        }

        private static void OnDialogProcessed(DialogProcessedEventArgs args)
        {
            // Both static events are raised with a null sender.
            DialogProcessed?.Invoke(null, args);
        }

        private static void OnDialogShowing(DialogShowingEventArgs args)
        {
            DialogShowing?.Invoke(null, args);
        }

        /// <summary>
        /// Shows the message box view and returns its result.
        /// </summary>
        private static DialogResultEx ShowMessage(GarvanexMessageBoxViewModel messageViewModel, bool showInTaskBar = false)
        {
            // Modal and centered on the owner. After it returns, DialogResultEx is built from the
            // view model's DialogResult and the negation of IsBypassed.
            ShowDialogView(
                           new GarvanexMessageBoxView { ViewModel = messageViewModel },
                           new DialogOptions(showInTaskBar, FormStartPosition.CenterParent)
                           );
            return new DialogResultEx(messageViewModel.DialogResult, !messageViewModel.IsBypassed);
        }

        private static DialogResultEx ShowMessage2(GarvanexMessageBoxViewModel messageViewModel, bool showExpand = true, bool showInTaskBar = false)
        {
            ShowDialogView(
                           new GarvanexMessageBoxView2 { ShowExpandButton = showExpand, ViewModel = messageViewModel },
                           new DialogOptions(showInTaskBar, FormStartPosition.CenterParent)
                           );
            return new DialogResultEx(messageViewModel.DialogResult, !messageViewModel.IsBypassed);
        }


    }
}
