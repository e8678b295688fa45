using BAL;
using DAL;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;

namespace WebApplication
{
    [ServiceContract(Namespace = "")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class MyService
    {
        // To use HTTP GET, add [WebGet] attribute. (Default ResponseFormat is WebMessageFormat.Json)
        // To create an operation that returns XML,
        //     add [WebGet(ResponseFormat=WebMessageFormat.Xml)],
        //     and include the following line in the operation body:
        //         WebOperationContext.Current.OutgoingResponse.ContentType = "text/xml";
        [OperationContract]
        [WebGet]
        public string GetData()
        {
            return "Alex Sample";
        }
        [OperationContract]
        [WebGet]
        public IEnumerable<Customer> GetCustomer()
        {


            CustomerBAL bal = new CustomerBAL();
            try
            {
                return bal.Load();
            }
            catch (Exception e)
            {
                throw;
            }
            finally
            {
            }
        }
    }
}
