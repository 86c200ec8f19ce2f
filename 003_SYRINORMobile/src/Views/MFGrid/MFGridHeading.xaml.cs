/*
 * Provides one cell of a Xamarin.Forms grid whose frame content is a label, checkbox or image
 * chosen by the control type, or always a label for header cells. The first SetText call builds
 * that content, and later calls update the same view in place, so ControlTypeId must match the
 * view already built. Values become strings first, and numeric data types pass through a
 * ThousandSeperator kept on the cell, with Double values padded to StaticValues.DecimalCount.
 * Exceptions during setting are only written to the console, and HighLight flashes the frame
 * background.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Services.Interfaces;
using Controls;
using Controls.Helpers;
using Controls.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using CalculationHelper = SYRINOR.Mobile.Helpers.CalculationHelper;
using StaticValues = SYRINOR.Mobile.Helpers.StaticValues;

namespace SYRINOR.Mobile.Views.MFGrid
{
    public partial class MFGridHeading : ContentView
    {
        public int ControlTypeId { get; set; }

        bool IsHeader { get; set; }

        int DataTypeId { get; set; }


        /// <summary>
        /// Created on the first numeric value and reused afterwards through Seperate, so later
        /// values update the same instance instead of building a new one.
        /// </summary>
        ThousandSeperator ThousandSeperator { get; set; }

        public MFGridHeading(object value = null, bool isHeader = false, int controlTypeId = -1, int dataTypeId = 0, string defaultValue = "")
		{
			InitializeComponent();

            Frame.WidthRequest = MFGridHelper.ColumnWidth;

            ControlTypeId = controlTypeId;

            DataTypeId = dataTypeId;

            IsHeader = isHeader;

            // The default replaces only a null value; an object whose text is empty is kept as it
            // is.
            if (!string.IsNullOrEmpty(defaultValue) && value == null)
            {
                value = defaultValue;
            }           
            
            // While Frame.Content is still null this builds the view; the header colours are
            // applied after it.
            SetText(value);

            if (IsHeader)
            {
                Frame.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];

                Frame.BorderColor = Color.Black;                
            }

        }

        public void SetText(object obj = null)
        {
            try
            {
                string value = string.Empty;

                // A null object is treated as an empty string, so content is still built for it.
                if (obj != null)
                {
                    value = obj.ToString();
                }

                // Any cast failure in the update path is caught below and only logged, leaving the
                // old content shown.
                if (Frame.Content == null)
                {
                    Frame.Content = GetFrameContent(value);
                }
                else
                {
                    SetFrameContentValue(value);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        public View GetFrameContent(string value)
        {
            View view = null;

            // Header cells are labels whatever the control type and skip number formatting, so a
            // header with a checkbox type later fails the CheckBox cast.
            if (IsHeader)
            {
                return MFGridHelper.ContentLabel(value, IsHeader, ControlTypeId);
            }

            if (ControlTypeId == (int)ControlTypeEnum.Checkbox)
            {
               view = MFGridHelper.ContentCheckBox(value);
            }
            else if (ControlTypeId == (int)ControlTypeEnum.Image || ControlTypeId == (int)ControlTypeEnum.SignatureImage ||  ControlTypeId == (int)ControlTypeEnum.AttachmentImage)
            {
                if (ControlTypeId == (int)ControlTypeEnum.AttachmentImage)
                {
                    // Attachments show the result of FileHelper.AttachmentImageType for the value
                    // rather than the value itself.
                    value = FileHelper.AttachmentImageType(value);
                }

                view = MFGridHelper.ContentImage(value);
            }           
            else
            {
                // DateTime controls fall into this branch when first built, so their first text
                // gets no date formatting; only SetFrameContentValue formats dates.
                value = ConfirmNumberValue(value);

                view = MFGridHelper.ContentLabel(value, IsHeader, ControlTypeId);
            }

            return view;
        }

        public void SetFrameContentValue (string value)
        {
            App.GetService<ICacheService>();

            try
            {
                if (ControlTypeId == (int)ControlTypeEnum.Checkbox)
                {
                    var chb = (CheckBox)Frame.Content;

                    chb.IsChecked = CalculationHelper.ObjToBool(value);

                }              
                else if (ControlTypeId == (int)ControlTypeEnum.Image || 
                    ControlTypeId == (int)ControlTypeEnum.SignatureImage ||
                    ControlTypeId == (int)ControlTypeEnum.AttachmentImage)
                {
                    // An empty value leaves the image that is already shown unchanged.
                    if (!String.IsNullOrEmpty(value))
                    {

                        value = MFGridHelper.TrimSource(value);

                        var imgSource = MFGridHelper.GetImageFromContent(this.Frame);

                        if (ControlTypeId == (int)ControlTypeEnum.Image)
                        {
                            imgSource.Source = value;
                        }
                        else if (ControlTypeId == (int)ControlTypeEnum.SignatureImage ||
                            ControlTypeId == (int)ControlTypeEnum.AttachmentImage)
                        {
                            // Signature and attachment images change only when the local file
                            // exists; for attachments the file path is then replaced by the image
                            // chosen from the file name.
                            var file = new LocalMediaFile(value);

                            if (file.Exists)
                            {
                                imgSource.Source = file.FilePath;

                                if (ControlTypeId == (int)ControlTypeEnum.AttachmentImage)
                                {
                                    imgSource.Source = FileHelper.AttachmentImageType( file.FileName);
                                }
                            }

                        }
                            
                    }
                }
                else if(ControlTypeId == (int)ControlTypeEnum.DateTime)
                {

                    var datetime = new DateTime();
                    // Parsed dates with a time zone are shown in local time and dates without one
                    // as written, in StaticValues.DateFormat; unparseable text is shown as it is.
                    if(DateTime.TryParse(value, out datetime))
                    {
                        var lbl = (Label)Frame.Content;
                        lbl.Text = (datetime.Kind == DateTimeKind.Unspecified ? datetime : datetime.ToLocalTime()).ToString(StaticValues.DateFormat);
                    }
                    else
                    {
                        var lbl = (Label)Frame.Content;
                        lbl.Text = value;
                    }                    
                }
                else
                {                    
                    // Plain label controls reuse the same number formatting as GetFrameContent, so
                    // first and later values display alike.
                    var lbl = (Label)Frame.Content;

                    value = ConfirmNumberValue(value);

                    lbl.Text = value;                   
                }


            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message ?? "");
            }
        }

        public async Task HighLight()
        {
            var Primary = (Color)Application.Current.Resources["PrimaryColor"];

            Frame.BackgroundColor = Primary;

            // The animation runs from the primary colour at half opacity to white, so the frame
            // ends white even for header cells.
            Color fromColor = Xamarin.Forms.Color.FromRgba(Primary.R, Primary.G , Primary.B , 0.5);

            await VisualHelper.ColorTo(Frame, fromColor, Color.White, c => { Frame.BackgroundColor = c; });
        }

        public string ConfirmNumberValue(string value)
        {
            // Non-numeric data types return the value untouched.
            if (DataTypeId == (int)DataTypes.Numeric || DataTypeId == (int)DataTypes.Double || DataTypeId == (int)DataTypes.Currency)
            {
                if (ThousandSeperator == null)
                {
                    // The first call uses the constructor with the value alone, without
                    // DataTypeId; later calls pass DataTypeId to Seperate.
                    ThousandSeperator = new ThousandSeperator(value);
                }
                else
                {
                    ThousandSeperator.Seperate(value, DataTypeId);
                }

                value = ThousandSeperator.DisplayValue;

                // Blank results return before the decimal handling, so no zeros are appended to
                // them.
                if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    return value;
                }

                if (DataTypeId == (int)DataTypes.Double)
                {
                    // Appending the decimal separator guarantees Split yields a second element, so
                    // split[1] exists for whole numbers.
                    if (!value.Contains(StaticValues.DecimalSeperator.ToCharArray()[0].ToString()))
                    {
                        value = value + StaticValues.DecimalSeperator.ToCharArray()[0];
                    }
                    string[] split = value.Split(StaticValues.DecimalSeperator.ToCharArray()[0]);

                    // This only pads short fractions and never shortens long ones. For example,
                    // with a separator of ',' and DecimalCount 2, "1.234" becomes "1.234," and
                    // then "1.234,00", while "5,1" becomes "5,10".
                    if(split[1].Length < StaticValues.DecimalCount)
                    {
                        for (int i = split[1].Length; i < StaticValues.DecimalCount; i++)
                        {
                            value += "0";
                        }                        

                    }

                }
            }

            return value;
        }
    }
}
