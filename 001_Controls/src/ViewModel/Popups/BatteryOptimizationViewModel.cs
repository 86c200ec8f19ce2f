/*
 * Backs a yes/no popup: AnswerCommand receives the tapped answer and completes Task, which a
 * caller can await. Only the exact string "Yes" gives true, and any other parameter, null
 * included, gives false; once the task is complete, later answers change nothing.
 */
using System.Threading.Tasks;
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModel.Popups
{
    public class BatteryOptimizationViewModel : BaseViewModel
    {

        public BatteryOptimizationViewModel()
        {
            this.AnswerCommand = new Command<string>(Answer);
            this.Task = new TaskCompletionSource<bool>();
        }
        public TaskCompletionSource<bool> Task { get; }

        public Command<string> AnswerCommand { get; }

		private void Answer(string value)
		{
			if (value == "Yes")
			{
				this.Task.TrySetResult(true);
			}
			else
			{
				this.Task.TrySetResult(false);
			}
		}
	}
}
