namespace Mirolor.Sgd.Soap.WebtopContent {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", ConfigurationName="Mirolor.Sgd.Soap.WebtopContent.ITarantellaWebtopContent")]
    internal interface ITarantellaWebtopContent {
        
        // CODEGEN: Generating message contract since the wrapper name (lookupWebtopItems) of message lookupWebtopItems does not match the default value (lookupWebtopItems_sync_Input)
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopcontent/lookupWebtopItems", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        lookupWebtopItemsResponse lookupWebtopItems(lookupWebtopItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopcontent/lookupWebtopItems", ReplyAction="*")]
        System.Threading.Tasks.Task<lookupWebtopItemsResponse> lookupWebtopItemsAsync(lookupWebtopItemsRequest request);
        
        // CODEGEN: Generating message contract since the operation searchWebtopContent is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopcontent/searchWebtopContent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        searchWebtopContentResponse searchWebtopContent(searchWebtopContentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopcontent/searchWebtopContent", ReplyAction="*")]
        System.Threading.Tasks.Task<searchWebtopContentResponse> searchWebtopContentAsync(searchWebtopContentRequest request);
        
        // CODEGEN: Generating message contract since the operation searchWebtopContentHierarchy is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopcontent/searchWebtopContentHierarchy" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        searchWebtopContentHierarchyResponse searchWebtopContentHierarchy(searchWebtopContentHierarchyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopcontent/searchWebtopContentHierarchy" +
            "", ReplyAction="*")]
        System.Threading.Tasks.Task<searchWebtopContentHierarchyResponse> searchWebtopContentHierarchyAsync(searchWebtopContentHierarchyRequest request);
    }
}
