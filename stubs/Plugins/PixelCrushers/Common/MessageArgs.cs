// Stand-in for Pixel Crushers' common library: MessageArgs, one message as MessageSystem delivers it.
namespace PixelCrushers
{
	public class MessageArgs
	{
		public object sender;
		public string message;
		public string parameter;
		public object[] values;

		public MessageArgs(object sender, string message, string parameter, object[] values)
		{
			this.sender = sender;
			this.message = message;
			this.parameter = parameter;
			this.values = values;
		}

		/// <summary>The first value as an int: an int as it is, anything else parsed from its text (0 if none).</summary>
		public int intValue
		{
			get
			{
				if (values == null || values.Length == 0 || values[0] == null) return 0;
				if (values[0] is int) return (int)values[0];
				int result;
				int.TryParse(values[0].ToString(), out result);
				return result;
			}
		}
	}
}
