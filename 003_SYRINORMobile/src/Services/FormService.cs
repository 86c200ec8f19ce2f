/*
 * Fetches a workflow form by id through a query handler and wraps the outcome in a ServiceResult,
 * passing on the handler's error text or an exception's message. Nothing is cached.
 */
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Services
{
    public class FormService : ServiceBase, IFormService
    {
        private IQueryHandler<GetFormResult, Form> GetFormResult { get; set; }

        public FormService()
        {
            GetFormResult = App.GetService<IQueryHandler<GetFormResult, Form>>();
        }

        /// <summary>
        /// A handler failure and a thrown exception both come back as an error result. Only the
        /// exception is logged.
        /// </summary>
        public async Task<ServiceResult<Form>> GetFormByIdAsync(long formId)
        {
            try
            {
                var result = await GetFormResult.Handle(new GetFormResult(formId));
                if (result.IsSuccess)
                {
                    return new ServiceResult<Form>
                    {
                        Value = result.Value
                    };
                }
                else
                {
                    return new ServiceResult<Form>(result.Error);
                }
            }
            catch (Exception e)
            {
                App.Log(MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<Form>(e.Message);
            }
        }
    }
}
