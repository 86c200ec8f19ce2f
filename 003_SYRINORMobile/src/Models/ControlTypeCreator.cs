/*
 * Builds a FieldView for each kind of form field by creating the matching custom control and
 * passing it, with the field, a FieldViewType and the shared Prefix, to
 * ControlHelper.CreateFieldView. Where the control raises events, the handlers are attached only
 * after the FieldView exists, because those handlers are methods on that FieldView. Some creators
 * change the incoming Field in place before building the view. The routing creators also prepare
 * control data: history cards parsed from JSON, a fixed set of comment options, and urgency
 * options coloured from the urgency list.
 */
using SYRINOR.Core.Models.Workflow;
using Controls.Views;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Linq;
using Xamarin.Forms;
using SYRINOR.Core.Models.Global;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Views.Custom;
using Controls.Models;

namespace SYRINOR.Mobile.Models
{
    public class ControlTypeCreator
    {
        public ControlTypeCreator()
        {
            
        }

        /// <summary>
        /// Passed unchanged to every CreateFieldView call below, so set it before creating views
        /// that should share it.
        /// </summary>
        public string? Prefix { get; set; }

        public FieldView CreateTextBoxView(Field field)
        {
            TextBox textBox = new TextBox();
            return  ControlHelper.CreateFieldView(field,FieldViewType.Entry,textBox,Prefix);
        }

        public FieldView CreateSpinEditView(Field field)
        {
            SpinEdit spinEdit = new SpinEdit();
            return  ControlHelper.CreateFieldView(field,FieldViewType.Stepper,spinEdit,Prefix);
        }

        /// <summary>
        /// Produces the same Entry view as a text box, but forces the field read-only first.
        /// </summary>
        public FieldView CreateCalculatedView(Field field)
        {
            TextBox textBox = new TextBox();
            field.DataTypeId = field.DataTypeId;
            // Mutates the caller's Field object, so the read-only flag stays on it after this
            // returns.
            field.ReadOnlyRegex = "true";
            return  ControlHelper.CreateFieldView(field,FieldViewType.Entry,textBox,Prefix);
        }

        public FieldView CreateCheckBoxView(Field field)
        {
            Toggle checkbox = new Toggle();
            return  ControlHelper.CreateFieldView(field,FieldViewType.CheckBox,checkbox,Prefix);
        }

        /// <summary>
        /// The FieldView must exist before the DropDownClicked subscription, since its handler is
        /// the target.
        /// </summary>
        public FieldView CreateDropDownListView(Field field)
        {
            DropDown dropDown = new DropDown();
            FieldView fieldView = ControlHelper.CreateFieldView(field, FieldViewType.Picker, dropDown,Prefix);
            dropDown.DropDownClicked += fieldView.DropDownClicked;
            return fieldView;
        }

        public FieldView CreateFinderView(Field field)
        {
            Controls.Views.Finder finder = new Controls.Views.Finder();
            FieldView fieldView = ControlHelper.CreateFieldView(field, FieldViewType.Finder, finder,Prefix);
            finder.FinderClicked += fieldView.FinderClicked;
            return fieldView;
        }

        public FieldView CreateImageView(Field field)
        {
            Portrait image = new Portrait();
            return  ControlHelper.CreateFieldView(field,FieldViewType.Image,image,Prefix);
        }

        public FieldView CreateLinkView(Field field)
        {
            Link link = new Link();
            return  ControlHelper.CreateFieldView(field,FieldViewType.Button,link,Prefix);
        }

        /// <summary>
        /// Three upload events are routed to the FieldView: upload, not-found and delete.
        /// </summary>
        public FieldView CreateFileUploadView(Field field)
        {
            FileUpload file = new FileUpload();
            FieldView fieldView= ControlHelper.CreateFieldView(field,FieldViewType.FileUpload,file,Prefix);
            file.FilesUploaded += fieldView.FileUploaded;
            file.FilesNotFound += fieldView.FilesNotFound;
            file.FilesDeleted += fieldView.FilesDeleted;
            return fieldView;
        }

        public FieldView CreateSignatureView(Field field)
        {
            Signature signature = new Signature();
            FieldView fieldView= ControlHelper.CreateFieldView(field,FieldViewType.Signature,signature,Prefix);
            signature.Signed += fieldView.SignatureChanged;
            signature.SignatureNotFound += fieldView.SignatureNotFound;
            return fieldView;
        }

        public FieldView CreateDatePickerView(Field field)
        {
            DateSelector datePicker = new DateSelector();
            return  ControlHelper.CreateFieldView(field,FieldViewType.DatePicker, datePicker,Prefix);
        }

        public FieldView CreateTimePickerView(Field field)
        {
            TimeSelector timePicker = new TimeSelector();
            return  ControlHelper.CreateFieldView(field,FieldViewType.TimePicker,timePicker,Prefix);
        }

        public FieldView CreateTextAreaView(Field field)
        {
            TextArea textArea = new TextArea();
            return  ControlHelper.CreateFieldView(field,FieldViewType.Editor,textArea,Prefix);
        }

        /// <summary>
        /// A read-only location view that shows the map, unlike CreateLocationFinder.
        /// </summary>
        public FieldView CreateLocationViewer(Field field)
        {
            LocationViewer locationViewer = new LocationViewer();
            // A null LocationFinder throws here and is caught and logged, leaving ValueIsAddress
            // at its default.
            try
            {
                // Only the exact, case-sensitive text "address" marks the value as an address.
                if (field.LocationFinder.ColumnForText == "address")
                {
                    locationViewer.ValueIsAddress = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }

            field.ReadOnlyRegex = "true";
            return  ControlHelper.CreateFieldView(field,FieldViewType.LocationViewer,locationViewer,Prefix);
        }

        /// <summary>
        /// Uses the same LocationViewer control and view type as CreateLocationViewer, but hides
        /// the map and leaves ReadOnlyRegex unchanged; errors reading LocationFinder are ignored
        /// silently.
        /// </summary>
        public FieldView CreateLocationFinder(Field field)
        {
            LocationViewer locationViewer = new LocationViewer();
            try
            {
                if (field.LocationFinder.ColumnForText == "address")
                {
                    locationViewer.ValueIsAddress = true;
                }
            }
            catch (Exception)
            {
             
            }

            locationViewer.ShowMap = false;
            return  ControlHelper.CreateFieldView(field,FieldViewType.LocationViewer,locationViewer,Prefix);
        }
        
        /// <summary>
        /// The cards' item source comes from transactionDataString, a JSON array of RoutingHistory;
        /// null or empty input, or JSON that fails to parse, leaves it as an empty list.
        /// </summary>
        public FieldView CreateRoutingHistory(Field field,string transactionDataString,IEnumerable<Urgency> urgencyList)
        {
            List<object> data = new List<object>();
            
            if (!string.IsNullOrEmpty(transactionDataString))
            {
                try
                {
                    List<RoutingHistory> historiesJson= JsonConvert.DeserializeObject<List<RoutingHistory>>(transactionDataString);
                    // A JSON literal null deserializes to a null list, so this loop throws and the
                    // outer catch leaves data empty.
                    foreach (var history in historiesJson)
                    {
                        try
                        {
                            // The urgency lookup copies urgencyList into a new list for every
                            // history entry.
                            var urgency = urgencyList.ToList().Find(x=>x.UrgencyId==history.UrgencyIndicator);
                            // Colour, date text and comment HTML are set only when an urgency
                            // matches; unmatched entries are still added, with those fields
                            // untouched.
                            if (urgency!=null)
                            {
                                history.UrgencyColor = Color.FromHex(urgency.ColorCode);
                                // Builds day number, the first three letters of the culture's full
                                // month name, a CRLF break, then 24-hour time, e.g. day 5 at
                                // 14:07:09 gives "5" plus the month abbreviation, a line break,
                                // then "14:07:09".
                                history.DateString =
                                    $"{history.WhenUpdated.Day} {history.WhenUpdated.ToString("MMMM").Substring(0, 3)}\r\n{history.WhenUpdated.ToString("H:mm:ss")}";
                                if (!string.IsNullOrEmpty(history.Comment))
                                {
                                    // The stored comment is itself JSON; only its html member is
                                    // kept for display.
                                    RoutingComment comment= JsonConvert.DeserializeObject<RoutingComment>(history.Comment);
                                    history.Comment = comment.html;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure part-way through leaves that entry with whatever fields
                            // were already set, and it is still added below.
                            Console.WriteLine(e.Message ?? "");
                        }
                        data.Add(history);
                    }
                }
                catch (Exception)
                {
                }
            }

            CardViewer cardViewer = new CardViewer();
            cardViewer.HeaderTemplate = new SYRINOR.Mobile.Views.Custom.RoutingHistory();
            DataTemplate dataTemplate =
                new DataTemplate(typeof(RoutingHistoryCard));
            cardViewer.DataTemplate = dataTemplate;
            cardViewer.ItemSource = data;
            return ControlHelper.CreateFieldView(field, FieldViewType.RoutingHistory, cardViewer, Prefix);
        }

        /// <summary>
        /// Like CreateFileUploadView but accepts several files, and afterwards sets the render,
        /// control and field-object references to the upload control explicitly.
        /// </summary>
        public FieldView CreateRoutingAttachments(Field field)
        {
            FileUpload fileUpload = new FileUpload();
            fileUpload.MultipleFiles = true;
            FieldView fieldView= ControlHelper.CreateFieldView(field,FieldViewType.RoutingAttachment, fileUpload,Prefix);
            fileUpload.FilesUploaded += fieldView.FileUploaded;
            fileUpload.FilesNotFound += fieldView.FilesNotFound;
            fileUpload.FilesDeleted += fieldView.FilesDeleted;
            fieldView.RenderView = fileUpload;
            fieldView.ControlView = fileUpload;
            fieldView.FieldObject = fileUpload;
            return fieldView;
        }

        public FieldView CreateRoutingComments(Field field)
        {
            // Ten fixed option labels, all with the same selection colour; none come from the
            // field or the server.
            List<MultiToggleOption> multiToggleOptions = new List<MultiToggleOption>()
            {
                new MultiToggleOption {Description = "Approved", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Rejected", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Missing info", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Bad Request", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Checked", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Success", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Failed", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Re-issue", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Help!", SelectColor = Colors.SecondaryColor},
                new MultiToggleOption {Description = "Signed", SelectColor = Colors.SecondaryColor}
            };
            Comments comments = new Comments();
            comments.ItemSource = multiToggleOptions;
            return ControlHelper.CreateFieldView(field,FieldViewType.RoutingComments, comments,Prefix);
        }

        /// <summary>
        /// One option per urgency, in the list's order, using its name and its hex colour code.
        /// </summary>
        public FieldView CreateRoutingUrgency(Field field,IEnumerable<Urgency> urgencyList)
        {
            List<MultiToggleOption> multiToggleOptions = new List<MultiToggleOption>();
            foreach (var urgency in urgencyList)
            {
                MultiToggleOption multiToggleOption = new MultiToggleOption
                {
                    Description = urgency.UrgencyName,
                    SelectColor = Color.FromHex(urgency.ColorCode)
                };
                multiToggleOptions.Add(multiToggleOption);
            }

            MultiToggle multiToggle = new MultiToggle();
            multiToggle.ItemSource = multiToggleOptions;
            return ControlHelper.CreateFieldView(field, FieldViewType.RoutingUrgency,multiToggle, Prefix);
        }

        /// <summary>
        /// Builds the same Finder view as CreateFinderView, but clicks go to SiteClicked instead of
        /// FinderClicked.
        /// </summary>
        public FieldView CreateSiteView(Field field)
        {
            Controls.Views.Finder finder = new Controls.Views.Finder();
            FieldView fieldView = ControlHelper.CreateFieldView(field, FieldViewType.Finder, finder,Prefix);
            finder.FinderClicked += fieldView.SiteClicked;
            return fieldView;
        }
    }
}
