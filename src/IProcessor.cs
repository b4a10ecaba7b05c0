using DataObject;

/// <summary>
/// Waits for a reply from the game server. HttpSocketHelper keeps the processors per topic and
/// hands each one a copy of the reply; the subscription is used once and then cleared.
/// </summary>
public interface IProcessor
{
	void onMessage (IContent content);
}
