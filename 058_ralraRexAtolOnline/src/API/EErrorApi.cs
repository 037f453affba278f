/*
 * Error names with explicit integer codes grouped by tens, with Undefined as 0, the default. Since
 * every value is written out, reordering members keeps each code, but editing a number changes
 * what an integer cast maps to, e.g. (EErrorApi)33 is IncomingExternalIdAlreadyExists.
 */
namespace ralraRex.AtolOnline.API
{
    public enum EErrorApi
    {
        Undefined = 0,
        IncomingChequeProcessingFailed = 1,
        MissingToken = 10,
        ExpiredToken = 11,
        WrongLoginOrPassword = 12,
        ValidationException = 13,
        GroupCodeAndTokenDontMatch = 20,
        NotSupportedGroupCodeForProtocol = 21,
        MissingUuid = 30,
        IncomingOperationNotSupported = 31,
        IncomingValidationException = 32,
        IncomingExternalIdAlreadyExists = 33,
        StateCheckNotFound = 34,
        BadRequest = 40,
        UnsupportedMediaType = 41,
        ErrorServerConfiguration = 50
    }

}
