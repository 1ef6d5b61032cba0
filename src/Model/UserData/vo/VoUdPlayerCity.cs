/*
 * Holds a city's prosperity and share rate, with no logic.
 */
namespace Model.UserData.vo
{
	class VoUdPlayerCity
	{
		public int prosperity;
		public int sharerate;

		public VoUdPlayerCity()
		{
		}
	}
}
