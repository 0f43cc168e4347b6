/*
 * Holds an item-use flag and purchase state, and init restores both constructor defaults.
 */
using UnityEngine;

using SmoothMoves;

internal class resut_item
{
	public int			use_item;			// 是否使用道具
	public BUY_STATE	buy_state;			// 购买状态

	public resut_item(){

		use_item = 0;
		buy_state = BUY_STATE.INIT;
	}

	public void init(){

		use_item = 0;
		buy_state = BUY_STATE.INIT;
	}
}
