namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// Failure details the account services fill in when a call could not be made: ErrorCode and
    /// ResponseCode are "600"/600 without internet and "500"/500 for an unreachable server.
    /// </summary>
    public class MemberCRCResponse
    {
        public string ErrorCode { get; set; }
        public int ResponseCode { get; set; }
        public string ExceptionMessage { get; set; }
        public string ErrorDescription { get; set; }
    }
}
