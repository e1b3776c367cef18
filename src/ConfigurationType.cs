/*
 * Serializable save data holding a money amount and an integer list; the constructor starts money
 * at zero and fills the list with GeneralDefines.MAX_ITEMS_TO_SAVE zeros.
 */
using System.Collections.Generic;

namespace MelsaVex.VRSystem
{
    [System.Serializable]
    public class ConfigurationType
    {

        public int playerMoney;
        public List<int> listOfItemsToUnlock = new List<int>();


        public ConfigurationType()
        {
            playerMoney = 0;

            for (int i = 0; i < GeneralDefines.MAX_ITEMS_TO_SAVE; i++)
            {
                listOfItemsToUnlock.Add(0);
            }
        }

    }
}
