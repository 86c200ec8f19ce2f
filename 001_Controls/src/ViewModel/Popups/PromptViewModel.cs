/*
 * Backs a prompt popup whose options are laid out in rows of three. The answer is delivered
 * through Task: the chosen option's string, or "Canceled" on cancel. TrySetResult keeps only the
 * first answer.
 */
using Controls.ViewModelParameters;
using Controls.Views.Popups.PopupContents;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Controls.ViewModel.Popups
{
    public class PromptViewModel : PromptParamters
    {
        public PromptViewModel()
        {
            Task = new TaskCompletionSource<string>();
        }

        public TaskCompletionSource<string> Task { get; set; }

        /// <summary>
        /// Wires each option to SelectOptionCommand and adds one Grid per row of up to three
        /// options; GridHeight starts at 160 and grows by 70 per row. A final partial row is padded
        /// with empty StackLayouts only when there are more than three options. Five options give a
        /// full row plus a row of two padded by one, for a height of 300. Two options give one
        /// unpadded row at 230, and no options leave 160.
        /// </summary>
        public void BuildGuid(PromptOption[] promptOptions, StackLayout promptOptionsView)
        {
            GridHeight = 160;
            var step = 0;
            var optionCount = 0;
            Xamarin.Forms.Grid grid = null;

            foreach (var option in promptOptions)
            {
                if (step == 0)
                {
                    grid = new Xamarin.Forms.Grid();
                }

                option.Command = SelectOptionCommand;
                grid.Children.Add(option, step, 0);
                optionCount += 1;
                step += 1;

                if (grid.Children.Count == 3)
                {
                    promptOptionsView.Children.Add(grid);
                    GridHeight += 70;
                    step = 0;
                }
                else if (optionCount == (promptOptions.Length))
                {
                    if (optionCount > 3)
                    {
                        var createStackCount = (3 - step);
                        for (int i = 0; i < createStackCount; i++)
                        {
                            grid.Children.Add(new StackLayout(), step, 0);
                            step += 1;
                        }
                    }

                    promptOptionsView.Children.Add(grid);
                    GridHeight += 70;
                }
            }
        }

        public override void Cancel()
        {
            Task.TrySetResult("Canceled");
        }

        public override void SelectOption(string selectedOption)
        {
            Task.TrySetResult(selectedOption);
        }
    }
}
