/*
 * Central factory for WPF views. It creates user controls by ViewType or by operation primitive, a
 * logging control with a line cap, a data sharing view, and themed dialog views for selection,
 * parameter and runtime value entry, error handling, category configuration and text editing.
 */
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Controls;
using Cyclone.UserInterface.Views.Dialog;
using System.Windows.Controls;

namespace Cyclone.UserInterface.Interfaces.Factories
{
    public interface IViewFactory
    {
        UserControl CreateView(ViewType viewType);

        ILoggingControl CreateLoggingControl(int maxLogLines);

        UserControl CreatePrimitiveView(OperationPrimitive primitive);

        DialogView CreateSelectableListDialog();

        DialogView CreateMultiSelectableListDialog();

        DialogView CreateEnterRuntimeValuesDialog();

        DialogView CreateResetErrorStateDialog();

        DialogView CreateConfigureCategoriesDialog();

        DialogView CreateEnterParametersDialog();

        DialogView CreateSelectChannelsDialog();

        DialogView CreateSelectPrintheadsDialog();

        DialogView CreateSelectSingleChannelDialog();

        DialogView CreateSelectSingleHeadDialog();

        /// <summary>
        /// Width and height default to 200 each unless the caller gives them.
        /// </summary>
        DialogView CreateThemedDialog(string title, double width = 200, double height = 200);

        /// <summary>
        /// Unlike the other dialog methods this one returns a CancelDialogView and takes its title
        /// and message up front.
        /// </summary>
        CancelDialogView CreateCancelRecoverPrintJobDialog(string title, string message);

        /// <summary>
        /// Editor dialogs default to 600 by 600, larger than the 200 by 200 default of
        /// CreateThemedDialog.
        /// </summary>
        DialogView CreateThemedEditor(string title, string message, double width = 600, double height = 600);

        UserControl CreateDataSharingView();

        DialogView CreateErrorRecoverySequenceView();
    }
}
