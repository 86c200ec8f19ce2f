/*
 * Builds the FieldView wrapper for one field's control, copying the field's metadata onto the
 * control and routing its scan, info, value and valid events to the wrapper.
 */
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;
using Controls.Common;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    public static class ControlHelper
    {
        public static FieldView CreateFieldView(Field field, FieldViewType fieldviewType, ControlView mfControl, string prefix)
        {
            FieldView fieldView = new FieldView();

            fieldView.Field = field;
            fieldView.Type = fieldviewType;
            fieldView.RenderView = mfControl;
            fieldView.ControlView = mfControl;
            // One control serves as the render view, the control view and the value holder, so
            // later writes to FieldObject.Value change what this control shows.
            fieldView.FieldObject = mfControl;

            // Super Important: Set colors
            mfControl.DisabledColor = Colors.DisabledColor;
            mfControl.NormalColor = Colors.SecondaryColor;
            mfControl.Color = Colors.SecondaryColor;

            mfControl.DataType = field.DataTypeId;
            mfControl.MinValue = field.MinValue;
            mfControl.MaxValue = field.MaxValue;


            mfControl.PlaceHolder = ValueHelper.Translate(prefix, field.FieldName, field.FieldName);
            mfControl.IsScanField = field.IsScanner;
            mfControl.ScanEvent += new Controls.ViewModel.Common.ControlBaseViewModel.ScanEventHandler(fieldView.ScanClicked);
            mfControl.InfoEvent += new Controls.ViewModel.Common.ControlBaseViewModel.InfoEventHandler(fieldView.InfoClicked);

            mfControl.ValueChanged += new Controls.ViewModel.Common.ControlBaseViewModel.ValueEventHandler(fieldView.StringValueChanged);
            mfControl.ValidChanged += new Controls.ViewModel.Common.ControlBaseViewModel.ValidEventHandler(fieldView.ValidChanged);

            // These strings are not evaluated here. ObjToBool treats any text containing 'tr' or
            // 'yes', or exactly '1', as true, so an empty VisibleRegex leaves the field hidden.
            // ExecuteFormulas can later overwrite these flags from formula results.
            fieldView.IsReadOnly = CalculationHelper.ObjToBool(field.ReadOnlyRegex, false);
            fieldView.IsRequired = CalculationHelper.ObjToBool(field.RequiredRegex, false);
            fieldView.IsVisible = CalculationHelper.ObjToBool(field.VisibleRegex, false);
            // True only for a positive info field id.
            fieldView.ShowInfoField = CalculationHelper.IntToBool(field.InfoField.InfoFieldId);

            mfControl.Value = ValueHelper.PurifyDefaultString(field.DefaultValue, field.DataTypeId);

            return fieldView;
        }
    }
}
