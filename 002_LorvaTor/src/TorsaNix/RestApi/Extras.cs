namespace TorsaNix.RestApi
{
	/// <summary>
	/// Values are distinct bits and can be combined, for example Boardgames | Features = 5.
	/// </summary>
	public enum Extras
	{
		/**
	  * To get no extra objects in the result
	  */
		None = 0,

		/**
	     * To return a game's boardgame
	     */
		Boardgames = 1,

		/**
	     * To return a game's onlinegame
	     */
		Onlinegames = 2,

		/**
	     * To return a game's features list
	     */
		Features = 4,

		/**
	     * To return a game's partners list
	     */
		Partners = 8
	}
}
