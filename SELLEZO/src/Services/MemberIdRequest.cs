namespace SELLEZO.Services
{
    /// <summary>
    /// A request body holding only the customer's member id.
    /// </summary>
    public class MemberIdRequest<T>
    {
        public MemberIdRequest(T memberId)
        {
            MemberId = memberId;
        }

        public T MemberId { get; set; }
    }
}
