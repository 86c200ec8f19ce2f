/*
 * Checks the field controls' view models and views through their public values: how Value, the
 * shown text and the control's own state follow each other. Each test gets the invariant culture,
 * inline main-thread work and a fresh preferences folder through ControlsTestBase. The upload test
 * also redirects XDG_DATA_HOME for its own run and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Controls.Helpers;
using Controls.Models;
using Controls.ViewModel;
using Controls.Views;
using Xamarin.Essentials;
using Xamarin.Forms.GoogleMaps;
using Xunit;

namespace SYRINOR.Tests.Controls
{
    public class FieldControlTests : ControlsTestBase
    {
        [Fact]
        public void DateSelectorKeepsDateAndValueInStep()
        {
            var date = new DateSelectorViewModel();
            Assert.Null(date.Value);

            // Value takes the date in "yyyy-MM-dd". With the default format, the shown text is the
            // same "2024-03-09".
            date.DateTime = new DateTime(2024, 3, 9);
            Assert.Equal("2024-03-09", date.Value);
            Assert.Equal("2024-03-09", date.StringValue);

            // DateFormat only changes the shown text. Value parses a full timestamp, drops the
            // time and stays "2024-12-25".
            StaticValues.DateFormat = "dd/MM/yyyy";
            date.Value = "2024-12-25T00:00:00";
            Assert.Equal(new DateTime(2024, 12, 25), date.DateTime);
            Assert.Equal("2024-12-25", date.Value);
            Assert.Equal("25/12/2024", date.StringValue);
        }

        [Fact]
        public void DropDownTapHandsTheControlOnOnceUntilLoadingEnds()
        {
            var dropDown = new DropDown();
            var clicked = new List<DropDown>();
            dropDown.DropDownClicked += clicked.Add;
            var command = ((DropDownViewModel)dropDown.BindingContext).DropDownClickedCommand;

            // The first tap raises DropDownClicked and sets IsLoading. The second tap, made while
            // still loading, raises nothing.
            command.Execute(null);
            command.Execute(null);
            Assert.Same(dropDown, clicked.Single());
            Assert.True(dropDown.IsLoading);

            // Cancel ends the loading, so the next tap raises the event again, bringing the count
            // to 2.
            dropDown.Cancel();
            command.Execute(null);
            Assert.Equal(2, clicked.Count);
        }

        [Fact]
        public void FileUploadTakesTheStoredFilesOfItsValueAndReportsTheMissingOnes()
        {
            // Points XDG_DATA_HOME at a throwaway folder for this test. The finally block restores
            // the old value, null included, and deletes the folder.
            string home = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            string store = Path.Combine(Path.GetTempPath(), "controls-store-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", store);
            try
            {
                Directory.CreateDirectory(store);
                // Only id -11 gets a stored file, with extension .txt.
                File.WriteAllText(MediaHelper.StoreLocation("-11.txt"), "note");
                var upload = new FileUpload { MultipleFiles = true };
                List<string> missing = null;
                FileUpload reported = null;
                upload.FilesNotFound += (ids, view) => (missing, reported) = (ids, view);

                // -12 has no stored file, so it is dropped from Value and reported through
                // FilesNotFound together with the control that lost it.
                upload.Value = "-11,-12";
                Assert.Equal("-11", upload.Value);
                Assert.Equal(new[] { "-12" }, missing);
                Assert.Same(upload, reported);

                // Renaming changes the id in Value and the file name, and keeps the .txt
                // extension.
                upload.RenameFile("-11", "40");
                Assert.Equal("40", upload.Value);
                Assert.Equal("40.txt", upload.MediaFiles.Single().FileName);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
                Directory.Delete(store, true);
            }
        }

        [Fact]
        public void LocationViewerWritesAndReadsCoordinates()
        {
            var location = new LocationViewerViewModel();
            // Value holds latitude and longitude separated by a space.
            location.LocationModel = new LocationModel { Position = new Position(51.5, -0.25), Address = "London" };
            Assert.Equal("51.5 -0.25", location.Value);

            // Parsing goes the other way, from "lat lon" back to a Position.
            location.Value = "48.85 2.35";
            Assert.Equal(new Position(48.85, 2.35), location.LocationModel.Position);

            // With ValueIsAddress set, Value takes the address instead of the coordinates.
            var address = new LocationViewerViewModel { ValueIsAddress = true };
            address.LocationModel = new LocationModel { Position = new Position(51.5, -0.25), Address = "London" };
            Assert.Equal("London", address.Value);
        }

        [Fact]
        public void LinkOpensItsValueInTheBrowser()
        {
            var link = new LinkViewModel { Value = "https://example.org/help" };
            link.LinkClickedCommand.Execute(null);
            // Platform.Requests is static and collects reports from every test, so the check looks
            // for a matching request instead of an exact list.
            Assert.Contains(Platform.Requests, r => r.Kind == "Browser" && r.Target == "https://example.org/help");
        }

        [Fact]
        public void CardViewerSearchNarrowsTheCards()
        {
            // The search is case-insensitive, so "harb" matches "Harbour". An empty search string
            // brings back both cards.
            var cards = new CardViewerViewModel { ItemSource = new List<object> { new LocationModel { Address = "Main Street" }, new LocationModel { Address = "Harbour" } } };
            cards.SearchString = "harb";
            Assert.Equal("Harbour", ((LocationModel)cards.ItemSource.Single()).Address);
            cards.SearchString = string.Empty;
            Assert.Equal(2, cards.ItemSource.Count);
        }
    }
}
