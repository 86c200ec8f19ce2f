namespace Controls.Models
{
    /// <summary>
    /// Settings handed to the file upload prompt; FileUploadParameters keeps these in step through
    /// its setters.
    /// </summary>
    public class FileUploadPromptModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        public string Result { get; set; }

        /// <summary>
        /// Gets or sets the take photo text.
        /// </summary>
        /// <value>The take photo text.</value>
        public string TakePhotoText { get; set; }

        /// <summary>
        /// Gets or sets the browse file text.
        /// </summary>
        /// <value>The browse file text.</value>
        public string BrowseFileText { get; set; }

        /// <summary>
        /// Gets or sets the take video text.
        /// </summary>
        /// <value>The take video text.</value>
        public string TakeVideoText { get; set; }

        /// <summary>
        /// Gets or sets the desired file size.
        /// </summary>
        /// <value>The desired file size.</value>
        public long DesiredFileSize { get; set; }

        /// <summary>
        /// Gets or sets multiple files select.
        /// </summary>
        /// <value>The multiple select.</value>
        public bool MultipleFiles { get; set; }
        #endregion
    }
}
