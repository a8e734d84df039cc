// Stand-in for Pixel Crushers' common library: IMessageHandler, the receiver of MessageSystem messages.
namespace PixelCrushers
{
	public interface IMessageHandler
	{
		void OnMessage(MessageArgs messageArgs);
	}
}
