/*
 * Holds the player's progress values as static Super* wrappers, each built with a default value
 * and a string key in the static constructor, which C# runs once before PlayerInfo is first used.
 * That constructor also adds 1 to NUM_OPEN_GAME and adjusts the hero arrays before any other code
 * can read them.
 */
using UnityEngine;

public class PlayerInfo {

	public static SuperInt SCORE_BEST;
	public static SuperString NAME;
	public static SuperInt IS_RATE;
	public static SuperInt IS_FACE;
	public static SuperIntEncryption COIN;

	public static SuperArrayInt HEROS_LEVEL_T;
	public static SuperArrayInt HEROS_ID;

	public static SuperIntEncryption GEM;

    public static SuperInt EXP;
    public static SuperInt NUM_OPEN_GAME;

	static PlayerInfo()
    {

        PlayerInfo.NUM_OPEN_GAME = new SuperInt(0, "dfmddffmnv");
        PlayerInfo.NUM_OPEN_GAME.PlusAndSave(1);

        PlayerInfo.EXP = new SuperInt(0, "dsdfzsdfl;k");

        PlayerInfo.SCORE_BEST = new SuperInt(0,"df23");
		PlayerInfo.NAME = new SuperString("noname","sd");
		PlayerInfo.IS_RATE = new SuperInt(0,"dfdfsd");
		PlayerInfo.IS_FACE = new SuperInt(0,"dfdgdvd");
		PlayerInfo.COIN = new SuperIntEncryption(0,"dkfjkj");
		PlayerInfo.GEM = new SuperIntEncryption(0,"sdfdfsdf");
		PlayerInfo.HEROS_LEVEL_T = new SuperArrayInt(30,0,"dfsdfcdfsdf");
       
        // Any of the first seven hero level slots holding 0 or less is set to 1; slots 7 to 29 are
        // left as read.
        for (int i =0;i<7;i++)
        {
            if(PlayerInfo.HEROS_LEVEL_T.Get(i)<=0)
            {
                PlayerInfo.HEROS_LEVEL_T.SetAndSave(i,1);
            }
        }

        PlayerInfo.HEROS_ID = new SuperArrayInt(5, 0, "dfgdfg");
        // Each of slots 1 to 4 is compared only with slot 0: an all-zero array becomes 0,2,3,4,5.
        for (int i = 1;i<5;i++)
        {
            if(PlayerInfo.HEROS_ID.Get(0)==PlayerInfo.HEROS_ID.Get(i))
            {
                PlayerInfo.HEROS_ID.SetAndSave(i, i + 1);
            }
        }
		
	}


}
