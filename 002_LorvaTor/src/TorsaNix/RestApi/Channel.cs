/*
 * Distribution store channels. Each member's name matches its quoted string, and the values count
 * up from amazonstore at 0.
 */
namespace TorsaNix.RestApi
{
	public enum Channel
	{

		/**
	     * "amazonstore"
	     */
		amazonstore = 0,

		/**
	     * "appstore"
	     */
		appstore,

		/**
	     * "googleplay"
	     */
		googleplay,

		/**
	     * "humblebundle"
	     */
		humblebundle,

		/**
	     * "macstore"
	     */
		macstore,

		/**
	     * "nookstore"
	     */
		nookstore,

		/**
	     * "steam"
	     */
		steam
	}
}
