/*
 * Lets a WCF service class install a chosen IErrorHandler through an attribute. When the host
 * builds its dispatchers, ApplyDispatchBehavior creates the handler and registers it on each
 * channel dispatcher, so errors from every endpoint go through it. The other two IServiceBehavior
 * members do nothing.
 */
using System;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
namespace TALBEREN.Application.ToolWcfService.Common
{ 
    public class ExceptionBehaviourAttribute : Attribute, IServiceBehavior
    {
        /// <summary>
        /// Must name a type that implements IErrorHandler and has a public parameterless
        /// constructor, or the cast or CreateInstance call below throws.
        /// </summary>
        private readonly Type _errorHandlerType;
        public ExceptionBehaviourAttribute(Type errorHandlerType) 
        {
            this._errorHandlerType = errorHandlerType;
            
        }
        public void ApplyDispatchBehavior(ServiceDescription description, System.ServiceModel.ServiceHostBase serviceHostBase)
        {
            // One handler instance is created here and shared by all dispatchers, so the handler
            // must not keep per-request state.
            IErrorHandler errorhandler = (IErrorHandler)Activator.CreateInstance(_errorHandlerType);
            foreach (ChannelDispatcherBase item in serviceHostBase.ChannelDispatchers)
            {
                // Only ChannelDispatcher exposes ErrorHandlers, so other ChannelDispatcherBase
                // kinds are skipped.
                ChannelDispatcher dispatcher = item as ChannelDispatcher;
                if (dispatcher != null)
                {
                    dispatcher.ErrorHandlers.Add(errorhandler);
                }
            }
        }
        public void Validate(ServiceDescription description, System.ServiceModel.ServiceHostBase serviceHostBase) 
        { }
        public void AddBindingParameters(ServiceDescription description, System.ServiceModel.ServiceHostBase serviceHostBase, System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters) 
        { }
    }
}
