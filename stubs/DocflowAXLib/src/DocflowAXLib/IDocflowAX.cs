// Stand-in for the SBIS DocflowAX library's COM interfaces IDocflow and ISimpleObjectList (092's interop declarations).
namespace DocflowAXLib
{
    /// <summary>
    /// The interface binds to the COM component by this GUID, and calls are matched by the DispId
    /// values on its members. Changing either, or adding a member without its DispId, breaks the
    /// binding to the registered component.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("22312D9E-FB2D-4F36-B8A8-CC37258EA6E8")]
    public interface IDocflow
    {
        
        /// <summary>
        /// Call this after a method returns a failure code, because the int results carry no
        /// message.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ReadLastError();
        
        /// <summary>
        /// Request objects are created through the component so that they belong to its own
        /// implementation and it can read them back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject CreateSimpleObject();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObjectList CreateSimpleObjectList();
        
        /// <summary>
        /// Both strings cross into the component as BSTR and are passed in only. Success is
        /// reported through the returned code, not through an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        int Authenticate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string auth_login_in, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string auth_password_in);
        
        /// <summary>
        /// The certificate description is passed as a SimpleObject built by the caller, not as a
        /// raw certificate.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        int AuthenticateByCertificate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SimpleObject certificate_info_in);
        
        /// <summary>
        /// Connection settings go in through a SimpleObject, so they can change without changing
        /// this contract.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743820)]
        int WriteConnectionInfo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SimpleObject connection_info_in);
        
        /// <summary>
        /// The session state comes back as an int code, and the caller has to read it without any
        /// exception being raised.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743823)]
        int CheckSession();

        /// <summary>
        /// The input and the result are separate objects. Read assigned identifiers from the
        /// returned object, not from document_in.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743829)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject WriteDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject document_in);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743832)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject ReadDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject document_in);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743833)]
        int DeleteDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject document_in);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743836)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject PrepareAction([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject document_in);

        /// <summary>
        /// A filter object goes in and a single SimpleObject comes back, so paging or lists have to
        /// be read out of the result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743841)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject ReadDocuments([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject filter_in);

        [System.Runtime.InteropServices.DispIdAttribute(1610743846)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject ReadContragentInfo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject value_in);

        [System.Runtime.InteropServices.DispIdAttribute(1610743848)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject WriteDocumentEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject document_in);

        [System.Runtime.InteropServices.DispIdAttribute(1610743850)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject ExecuteActionEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject document_in);

        /// <summary>
        /// Data fetched by address comes back as one BSTR. The binary variant also returns a
        /// string, so its bytes arrive encoded as text.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743855)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string LoadDataFromURI([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string uri_in);

        [System.Runtime.InteropServices.DispIdAttribute(1610743856)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string LoadBinaryDataFromURI([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string uri_in);
    }

    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("B0543731-02D7-4C30-9932-BC70A5B43996")]
    public interface ISimpleObjectList
    {
        
        /// <summary>
        /// The list holds SimpleObject values that are passed in by interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        int Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] DocflowAXLib.SimpleObject value_in);
        
        /// <summary>
        /// Read items by index, keeping it below count, because the list offers no enumerator.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        DocflowAXLib.SimpleObject At([System.Runtime.InteropServices.InAttribute()] int item_index_in);
        
        int count { [System.Runtime.InteropServices.DispIdAttribute(1610743815)] get; }
    }
}
