/*
 * Forwards a form popup's button clicks and activity choices to the logic object it was built
 * with. Each constructor stores one logic instance and sets that logic's PopupViewModel
 * back-reference to this object, so only one of the two logic properties is ever set. When a
 * workflow logic is present, OnNextButtonClicked goes to it; otherwise it goes to the transaction
 * form logic.
 */
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels {
    public class NewTransactionFormPopupViewModel {
        //
        // Constructors
        //
        public NewTransactionFormPopupViewModel(FormLogic transactionLogic) {
            this.TransactionLogic = transactionLogic;
            this.TransactionLogic.PopupViewModel = this;
        }
        public NewTransactionFormPopupViewModel(WorkflowLogic workflowLogic) {
            this.WorkflowLogic = workflowLogic;
            this.WorkflowLogic.FormLogic.PopupViewModel = this;
        }

        //
        // Properties
        //
        private FormLogic TransactionLogic { get; set; }
        private WorkflowLogic WorkflowLogic { get; set; }

        //
        // Request methods
        //
        public void OnNextButtonClicked(string commandParameter) {
            try {
                if (WorkflowLogic != null) {
                    WorkflowLogic.OnNextButtonClicked(commandParameter);
                }
                else if (TransactionLogic != null) {
                    this.TransactionLogic.OnNextButtonCliked(commandParameter);
                }
            }
            catch (Exception e) {
                // Exceptions from the logic are written to the console and not passed on to the
                // caller.
                System.Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Only workflow popups have activities. For a form-only popup the choice is ignored.
        /// </summary>
        public void ActivitySelected(Activity activity) {
            if (WorkflowLogic != null) {
                WorkflowLogic.SelectedActivity = activity;
            }
        }
    }
}
