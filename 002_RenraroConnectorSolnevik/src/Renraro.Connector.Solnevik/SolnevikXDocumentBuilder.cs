using System;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Linq;

namespace Renraro.Connector.Solnevik
{
    public static class SolnevikXDocumentBuilder
    {
        /// <summary>
        /// If erpResult != null and no exception is provided, its content will be returned.
        /// This could be helpful if the query has succeeded, but when building the response,
        /// an unexpected error has occurred.
        /// </summary>
        /// <param name="erpResult"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static XDocument BuildErrorResponse(XDocument erpResult, Exception exception)
        {
            // The copy constructor deep-copies erpResult, so the caller's document is never
            // modified.
            var result = erpResult != null ?
                new XDocument(erpResult) :
                new XDocument(XmlBuilder.CreateXDeclaration(),
                    new XElement("Response", new XElement("Errors")));

            // erpResult must have a Response root element, otherwise XPathSelectElement returns
            // null here. With a null exception, the result has an Errors element but no Error, so
            // HasErrors reports false.
            XElement errorsElement = addElementIfItDoesNotExist(result.XPathSelectElement("/Response"), "Errors");

            if (exception != null)
            {
                // The first Error always carries the top-level message.
                errorsElement.Add(createErrorElementFromMessage("Error calling Renraro ECommerce Api. '" + exception.Message + "'."));

                // Flatten unwraps nested AggregateExceptions so their leaf exceptions are listed
                // individually.
                var exceptions = exception is AggregateException ? (exception as AggregateException).Flatten().InnerExceptions : ExceptionHelper.GetInnerExceptions(exception);
                foreach (var innerException in exceptions.Take(5))
                {
                    errorsElement.Add(createErrorElementFromException(innerException));
                }
                // Example: 8 inner exceptions give 5 Error elements plus "... and 3 more...". With
                // 5 or fewer, no summary line is added.
                int remainingExceptionCount = Math.Max(exceptions.Count() - 5, 0);
                if (remainingExceptionCount > 0)
                {
                    errorsElement.Add(createErrorElementFromMessage(string.Format("... and {0} more...", remainingExceptionCount)));
                }
            }

            return result;
        }

        private static XElement createErrorElementFromException(Exception exception)
        {
            return createErrorElementFromMessage(exception.Message);
        }

        private static XElement createErrorElementFromMessage(string message)
        {
            return new XElement("Error", message);
        }

        public static XDocument BuildOperationResultOk(string operation)
        {
            // Relies on BuildEmptyResponse containing /Response/Result, otherwise resultElement is
            // null.
            XDocument result = XmlBuilder.BuildEmptyResponse();
            // Building an ok result document could take place if no error has occurred
            XElement resultElement = result.XPathSelectElement("/Response/Result");
            // operation must be a valid XML element name, otherwise XElement throws XmlException.
            resultElement.Add(new XElement(operation, "OK"));
            return result;
        }

        /// <summary>
        /// If erpResult != null and no exception is provided, its content will be returned.
        /// This could be helpful if the query has succeeded, but when building the response,
        /// an unexpected error has occurred.
        /// </summary>
        public static XDocument BuildErrorResponseForOperation(string operation, XDocument erpResult, Exception exception)
        {
            XDocument operationResult = BuildErrorResponse(erpResult, exception);
            
            // Build an error result document
            XElement responseElement = operationResult.XPathSelectElement("/Response");
            XElement resultElement = addElementIfItDoesNotExist(responseElement, "Result");
            XElement operationElement = addElementIfItDoesNotExist(resultElement, operation);
            // Setting Value replaces any existing content, so an earlier "OK" becomes "FAILED".
            operationElement.Value = "FAILED";
            return operationResult;
        }

        /// <summary>
        /// The name is evaluated as an XPath expression, so it must be a plain element name. An
        /// existing first match is returned and no duplicate is added.
        /// </summary>
        private static XElement addElementIfItDoesNotExist(XElement xElement, string nameOfElementToTestFor)
        {
            // Test if element named nameOfElementToTestFor does not exist, if so, then create xml element with this element name.
            XElement resultElement = xElement.XPathSelectElement(nameOfElementToTestFor);
            if (resultElement == null)
            {
                xElement.Add(new XElement(nameOfElementToTestFor));
                resultElement = xElement.XPathSelectElement(nameOfElementToTestFor);
            }
            return resultElement;
        }
    }
}
