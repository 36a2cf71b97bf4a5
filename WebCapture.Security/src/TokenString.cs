namespace WebCapture.Security
{
	public class TokenString
	{
		public string Token { get; set; }
	}
}
