/*
 * Applies the rewards and announcements that follow progress on the field map: research bonus
 * scripts that rewrite map chips and player state, ranking checks that grant rank flags, cards and
 * shuffle values, and the opening of services, dishes, tours and title bonuses. Most results are
 * not applied on the spot but queued as windows on ap_.subEvent or started through
 * ap_.exeFixedEvent, in the order the calls are made. Ranking progress flows from checkGetRanking
 * through checkRanking, which reads the player's fish records, the map's current totals and
 * per-chip parameters. A separate stay table maps each map cell and parade index to the Human
 * standing there, and resetStayTable rebuilds it from every human's stayPos_ through setStayTable.
 */
namespace appli.resource
{
    using appli.obj;
    using appli.objectBase;
    using appli.script;
    using ext.util;
    using mySystem.ui;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    public partial class FieldMapManager
    {
        /// <summary>
        /// Runs every bonus entry of research num in order; each entry is an int array whose
        /// element 0 selects the bonus kind and whose later elements are its arguments. Entry kinds
        /// that match no branch are passed over without effect. Returns true when any entry opened
        /// tours, which also means a steward selection window was queued. The skip flag only
        /// changes how the map-unlock kind is applied.
        /// </summary>
        public bool readBonusScript(int num, bool skip)
        {
            bool tourOpened = false;
            for (int i = 0; i < this.ap_.researchList[num].bonusScript.Length; i++)
            {
                int[] bonus = this.ap_.researchList[num].bonusScript[i];
                if (AppData.DEBUG_PRINT)
                {
                    Console.WriteLine("bonus type=" + bonus[0]);
                }
                // Map unlock: every chip whose unLockNum equals bonus[1] is affected. With skip
                // false the chip is only flagged for its opening effect and keeps its unlock
                // state; with skip true the effect is bypassed and the chip is set to
                // MapChip2.UNLOCK_STATE_OFF directly.
                if (bonus[0] == appli.script.Research.BONUS_SCR_MAP_OK)
                {
                    for (int y = 0; y < this.mapData.Length; y++)
                    {
                        for (int x = 0; x < this.mapData[y].Length; x++)
                        {
                            if (this.mapData[y][x].unLockNum == bonus[1])
                            {
                                if (!skip)
                                {
                                    this.mapData[y][x].panelOpenEffectFlag = AppData.YES;
                                }
                                else
                                {
                                    this.mapData[y][x].unLockState = MapChip2.UNLOCK_STATE_OFF;
                                }
                            }
                        }
                    }
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_NEW_ROAD)
                {
                    // Road upgrade across the whole map: chip type 0x18 becomes 0x19 and 0x16
                    // becomes 0x17. The two checks are independent, and since neither result
                    // equals the other's source value, a chip is changed at most once per entry.
                    for (int y = 0; y < this.mapData.Length; y++)
                    {
                        for (int x = 0; x < this.mapData[y].Length; x++)
                        {
                            if (this.mapData[y][x].chipType == 0x18)
                            {
                                this.mapData[y][x].chipType = 0x19;
                            }
                            if (this.mapData[y][x].chipType == 0x16)
                            {
                                this.mapData[y][x].chipType = 0x17;
                            }
                        }
                    }
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_TRAIN)
                {
                    // Chips of types 0x1a, 0x1b or 0x1c are only flagged for their opening effect;
                    // their types stay as they are.
                    for (int y = 0; y < this.mapData.Length; y++)
                    {
                        for (int x = 0; x < this.mapData[y].Length; x++)
                        {
                            if (((this.mapData[y][x].chipType == 0x1a) || (this.mapData[y][x].chipType == 0x1b)) || (this.mapData[y][x].chipType == 0x1c))
                            {
                                this.mapData[y][x].panelOpenEffectFlag = AppData.YES;
                            }
                        }
                    }
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_NEW_TRAIN)
                {
                    // Every chip of type 0x1a is rewritten to 0x1b; chips already at 0x1b or 0x1c
                    // are left alone.
                    for (int y = 0; y < this.mapData.Length; y++)
                    {
                        for (int x = 0; x < this.mapData[y].Length; x++)
                        {
                            if (this.mapData[y][x].chipType == 0x1a)
                            {
                                this.mapData[y][x].chipType = 0x1b;
                            }
                        }
                    }
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_FIND_SEA)
                {
                    // Chips of types 0x1d, 30 and 0x1f get the opening-effect flag, following the
                    // same pattern as the train branch.
                    for (int y = 0; y < this.mapData.Length; y++)
                    {
                        for (int x = 0; x < this.mapData[y].Length; x++)
                        {
                            if (((this.mapData[y][x].chipType == 0x1d) || (this.mapData[y][x].chipType == 30)) || (this.mapData[y][x].chipType == 0x1f))
                            {
                                this.mapData[y][x].panelOpenEffectFlag = AppData.YES;
                            }
                        }
                    }
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_TOUR_OK)
                {
                    // Sets the tour-open state, queues a steward window with the place-selection
                    // talk type and records the result the method returns; if several entries of
                    // this kind are present, a window is queued for each.
                    this.ap_.player.stateList[Player.STATE_TOUR_OPEN] = AppData.YES;
                    this.addStewardWindow(AppData.STRTBL[AppData.STR_TOUR_SENTAKU], false, ObjectBase.HITUJI_TALK_TYPE_SELECT_PLACE);
                    tourOpened = true;
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_CARD)
                {
                    // bonus[1] is the card index and bonus[2] the amount handed to addCard.
                    int cardNum = bonus[1];
                    int addValue = bonus[2];
                    this.ap_.player.addCard(cardNum, addValue);
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_FISH_ITEM)
                {
                    // bonus[1] and bonus[2] index the item table. Experience is reset to 0 on
                    // every grant, but the HAVE flag and the new mark on the fish item menu are
                    // set only when the item was not held before, so a repeated grant adds no
                    // second mark.
                    this.ap_.player.itemList[bonus[1]][bonus[2]][Item.EXP] = 0;
                    if (this.ap_.player.itemList[bonus[1]][bonus[2]][Item.HAVE] == AppData.NO)
                    {
                        this.ap_.player.itemList[bonus[1]][bonus[2]][Item.HAVE] = AppData.YES;
                        this.ap_.addMenuNewMark(AppData.CALL_MENU_FISH_CHANGE_ITEM);
                    }
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_PARADE)
                {
                    // Installs parade bonus[1] through getCopy and then resets the car and train
                    // spawn counters according to the parade's type.
                    this.paradeList = this.ap_.paradeList[bonus[1]].getCopy();
                    // For any type other than 5, both next counts are zeroed while the now counts
                    // keep their current values.
                    if (this.paradeList.type != 5)
                    {
                        this.carNextCount_ = 0;
                        this.trainNextCount_ = 0;
                    }
                    else
                    {
                        this.carNowCount_ = 0;
                        // For type 5 the intervals come from TimeDayWidth with integer division at
                        // each step: for a TimeDayWidth of 700, 700 / 7 = 100, times 0x19 (25) =
                        // 2500, divided by 3 = 833, so carNextCount_ is 833 and trainNextCount_ is
                        // 833 * 300 / 100 = 2499, three times the car value.
                        this.carNextCount_ = ((TimeDayWidth / 7) * 0x19) / 3;
                        this.trainNowCount_ = 0;
                        this.trainNextCount_ = (this.carNextCount_ * 300) / 100;
                    }
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_HARVEST)
                {
                    // bonus[1] is stored as the harvest-up time exactly as given, overwriting any
                    // earlier value.
                    this.ap_.player.stateList[Player.STATE_HARVEST_UP_TIME] = bonus[1];
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_INFO_OFFICE)
                {
                    if (AppData.DEBUG_PRINT)
                    {
                        Console.WriteLine("custom num=" + bonus[1]);
                    }
                    // Stores bonus[1] as the custom office level; openServeicePro later reads this
                    // state and switches to a different panel type once it reaches 4.
                    this.ap_.player.stateList[Player.STATE_CUSTOM_OFFICE] = bonus[1];
                }
                else if (bonus[0] == appli.script.Research.BONUS_SCR_ADD_FUN)
                {
                    // Builds four [a, b] pairs, all starting at 0, matched by index with the
                    // funList_ rows. A row whose two values sum to more than zero gets two values
                    // from getRand(1, 4), while rows summing to zero or less keep 0, 0. The pairs
                    // and funList_ are then handed to a fun list window in up-down mode, queued
                    // under PRO_FUN_ADD.
                    int[][] addList = new int[4][];
                    for (int r = 0; r < addList.Length; r++)
                    {
                        addList[r] = new int[2];
                    }
                    for (int s = 0; s < this.funList_.Length; s++)
                    {
                        if (0 < (this.funList_[s][0] + this.funList_[s][1]))
                        {
                            addList[s][0] = this.gc_.getRand(1, 4);
                            addList[s][1] = this.gc_.getRand(1, 4);
                        }
                    }
                    this.ap_.subEvent.Add(EventWindow.createFunListWindow(PRO_FUN_ADD, EventWindow.FUN_LIST_MODE_UP_DOWN, this.funList_, addList));
                }
            }
            return tourOpened;
        }

        /// <summary>
        /// Checks the fish, popular and nature ranking lists in turn and grants at most one new
        /// rank per type per call: each scan stops at the first entry that is not yet held and
        /// whose script checkRanking reports as met. gotRank keeps the index reached for each type,
        /// or -1 for none, and shuffle holds the value later passed to rankingShuffle, left at
        /// AppData.ERR_NUM for types with no new rank. Returns true when any type gained a rank.
        /// </summary>
        private bool checkGetRanking()
        {
            // One label per rank index, built from the numbers 200, 100, 50, 20, 10, 5, 3 and 1 in
            // that order. The label shown for a new rank is picked by the index the scan stopped
            // at, so the rank lists and this array must keep the same order.
            string[] rankLabels = new string[]{ Lib.LT("", 200), Lib.LT("", 100), Lib.LT("", 50), Lib.LT("", 20), Lib.LT("", 10), Lib.LT("", 5), Lib.LT("", 3), Lib.LT("", 1) };
            // Both arrays are indexed by Player.RANKING_TYPE_FISH, _POPULAR and _NATURE, so those
            // constants must lie in the range 0 to 2.
            int[] gotRank = new int[] { -1, -1, -1 };
            int[] shuffle = new int[] { AppData.ERR_NUM, AppData.ERR_NUM, AppData.ERR_NUM };
            for (int i = 0; i < this.ap_.fishRankList.Length; i++)
            {
                // The held flag is tested first, so ranks already granted are never evaluated
                // again. Because the scan runs in list order, the first qualifying entry wins, and
                // any later entry that also qualifies waits for a later call.
                if ((this.ap_.player.getRankList[Player.RANKING_TYPE_FISH][i] == AppData.NO) && this.checkRanking(Player.RANKING_TYPE_FISH, this.ap_.fishRankList[i].getScript, i))
                {
                    gotRank[Player.RANKING_TYPE_FISH] = i;
                    this.ap_.player.getRankList[Player.RANKING_TYPE_FISH][i] = AppData.YES;
                    // Reaching the rank-in-10 entry gives one of every card whose changeAfter is 7
                    // and queues a steward note. The rank-in-5 and rank-in-1 blocks below do the
                    // same for changeAfter 12 and 0x11.
                    if (Ranking.COM_RANK_IN_10 == i)
                    {
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 7)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        // These card gifts sit behind the held flag set above, so each rank's
                        // cards are handed out once.
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "樱花"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    if (Ranking.COM_RANK_IN_5 == i)
                    {
                        this.ap_.player.getRankList[Player.RANKING_TYPE_FISH][i] = AppData.YES;
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 12)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "雪山"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    if (Ranking.COM_RANK_IN_1 == i)
                    {
                        this.ap_.player.getRankList[Player.RANKING_TYPE_FISH][i] = AppData.YES;
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 0x11)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "神社"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    // The shuffle value shrinks as the rank improves: 0 for rank-in-1, getRand(1,
                    // 2) for rank-in-3, getRand(3, 4) for rank-in-5, and so on up to getRand(150,
                    // 180) for an index that matches none of the listed constants.
                    if (Ranking.COM_RANK_IN_1 == i)
                    {
                        shuffle[Player.RANKING_TYPE_FISH] = 0;
                    }
                    else if (Ranking.COM_RANK_IN_3 == i)
                    {
                        shuffle[Player.RANKING_TYPE_FISH] = this.gc_.getRand(1, 2);
                    }
                    else if (Ranking.COM_RANK_IN_5 == i)
                    {
                        shuffle[Player.RANKING_TYPE_FISH] = this.gc_.getRand(3, 4);
                    }
                    else if (Ranking.COM_RANK_IN_10 == i)
                    {
                        shuffle[Player.RANKING_TYPE_FISH] = this.gc_.getRand(5, 9);
                    }
                    else if (Ranking.COM_RANK_IN_20 == i)
                    {
                        shuffle[Player.RANKING_TYPE_FISH] = this.gc_.getRand(10, 15);
                    }
                    else if (Ranking.COM_RANK_IN_50 == i)
                    {
                        shuffle[Player.RANKING_TYPE_FISH] = this.gc_.getRand(0x1e, 0x2d);
                    }
                    else if (Ranking.COM_RANK_IN_100 == i)
                    {
                        shuffle[Player.RANKING_TYPE_FISH] = this.gc_.getRand(70, 90);
                    }
                    else
                    {
                        shuffle[Player.RANKING_TYPE_FISH] = this.gc_.getRand(150, 180);
                    }
                    // Ends the fish scan so that only one new fish rank is granted per call.
                    break;
                }
            }
            // Applies the same grant, card and shuffle steps as the fish scan to the popular list,
            // recording the result under RANKING_TYPE_POPULAR.
            for (int j = 0; j < this.ap_.popularRankList.Length; j++)
            {
                if ((this.ap_.player.getRankList[Player.RANKING_TYPE_POPULAR][j] == AppData.NO) && this.checkRanking(Player.RANKING_TYPE_POPULAR, this.ap_.popularRankList[j].getScript, j))
                {
                    gotRank[Player.RANKING_TYPE_POPULAR] = j;
                    this.ap_.player.getRankList[Player.RANKING_TYPE_POPULAR][j] = AppData.YES;
                    if (Ranking.COM_RANK_IN_10 == j)
                    {
                        this.ap_.player.getRankList[Player.RANKING_TYPE_POPULAR][j] = AppData.YES;
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 7)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "樱花"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    if (Ranking.COM_RANK_IN_5 == j)
                    {
                        this.ap_.player.getRankList[Player.RANKING_TYPE_POPULAR][j] = AppData.YES;
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 12)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "雪山"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    if (Ranking.COM_RANK_IN_1 == j)
                    {
                        this.ap_.player.getRankList[Player.RANKING_TYPE_POPULAR][j] = AppData.YES;
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 0x11)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "神社"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    if (Ranking.COM_RANK_IN_1 == j)
                    {
                        shuffle[Player.RANKING_TYPE_POPULAR] = 0;
                    }
                    else if (Ranking.COM_RANK_IN_3 == j)
                    {
                        shuffle[Player.RANKING_TYPE_POPULAR] = this.gc_.getRand(1, 2);
                    }
                    else if (Ranking.COM_RANK_IN_5 == j)
                    {
                        shuffle[Player.RANKING_TYPE_POPULAR] = this.gc_.getRand(3, 4);
                    }
                    else if (Ranking.COM_RANK_IN_10 == j)
                    {
                        shuffle[Player.RANKING_TYPE_POPULAR] = this.gc_.getRand(5, 9);
                    }
                    else if (Ranking.COM_RANK_IN_20 == j)
                    {
                        shuffle[Player.RANKING_TYPE_POPULAR] = this.gc_.getRand(10, 15);
                    }
                    else if (Ranking.COM_RANK_IN_50 == j)
                    {
                        shuffle[Player.RANKING_TYPE_POPULAR] = this.gc_.getRand(0x1e, 0x2d);
                    }
                    else if (Ranking.COM_RANK_IN_100 == j)
                    {
                        shuffle[Player.RANKING_TYPE_POPULAR] = this.gc_.getRand(70, 90);
                    }
                    else
                    {
                        shuffle[Player.RANKING_TYPE_POPULAR] = this.gc_.getRand(150, 180);
                    }
                    break;
                }
            }
            // Applies the same steps again to the nature list under RANKING_TYPE_NATURE.
            for (int k = 0; k < this.ap_.natureRankList.Length; k++)
            {
                if ((this.ap_.player.getRankList[Player.RANKING_TYPE_NATURE][k] == AppData.NO) && this.checkRanking(Player.RANKING_TYPE_NATURE, this.ap_.natureRankList[k].getScript, k))
                {
                    gotRank[Player.RANKING_TYPE_NATURE] = k;
                    this.ap_.player.getRankList[Player.RANKING_TYPE_NATURE][k] = AppData.YES;
                    if (Ranking.COM_RANK_IN_10 == k)
                    {
                        this.ap_.player.getRankList[Player.RANKING_TYPE_NATURE][k] = AppData.YES;
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 7)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "樱花"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    if (Ranking.COM_RANK_IN_5 == k)
                    {
                        this.ap_.player.getRankList[Player.RANKING_TYPE_NATURE][k] = AppData.YES;
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 12)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "雪山"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    if (Ranking.COM_RANK_IN_1 == k)
                    {
                        this.ap_.player.getRankList[Player.RANKING_TYPE_NATURE][k] = AppData.YES;
                        for (int c = 0; c < this.ap_.cardList.Length; c++)
                        {
                            if (this.ap_.cardList[c].changeAfter == 0x11)
                            {
                                this.ap_.player.addCard(c, 1);
                            }
                        }
                        this.addStewardWindow(Lib.LT("获赠了<0>卡", "神社"), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                    }
                    if (Ranking.COM_RANK_IN_1 == k)
                    {
                        shuffle[Player.RANKING_TYPE_NATURE] = 0;
                    }
                    else if (Ranking.COM_RANK_IN_3 == k)
                    {
                        shuffle[Player.RANKING_TYPE_NATURE] = this.gc_.getRand(1, 2);
                    }
                    else if (Ranking.COM_RANK_IN_5 == k)
                    {
                        shuffle[Player.RANKING_TYPE_NATURE] = this.gc_.getRand(3, 4);
                    }
                    else if (Ranking.COM_RANK_IN_10 == k)
                    {
                        shuffle[Player.RANKING_TYPE_NATURE] = this.gc_.getRand(5, 9);
                    }
                    else if (Ranking.COM_RANK_IN_20 == k)
                    {
                        shuffle[Player.RANKING_TYPE_NATURE] = this.gc_.getRand(10, 15);
                    }
                    else if (Ranking.COM_RANK_IN_50 == k)
                    {
                        shuffle[Player.RANKING_TYPE_NATURE] = this.gc_.getRand(0x1e, 0x2d);
                    }
                    else if (Ranking.COM_RANK_IN_100 == k)
                    {
                        shuffle[Player.RANKING_TYPE_NATURE] = this.gc_.getRand(70, 90);
                    }
                    else
                    {
                        shuffle[Player.RANKING_TYPE_NATURE] = this.gc_.getRand(150, 180);
                    }
                    break;
                }
            }
            bool gotAny = false;
            int gotCount = 0;
            // newCount is taken in a separate pass before any announcement is queued, so the
            // before-rank talk event can start ahead of the per-type windows.
            int newCount = 0;
            for (int t = 0; t < gotRank.Length; t++)
            {
                if (gotRank[t] != -1)
                {
                    newCount++;
                }
            }
            // The before and after talk events wrap the per-type announcements and run once per
            // call, no matter how many types ranked.
            if (newCount != 0)
            {
                this.ap_.exeFixedEvent(AppData.EVENT_GET_BEFORE_RANK_TALK);
            }
            for (int t = 0; t < gotRank.Length; t++)
            {
                if (gotRank[t] != -1)
                {
                    gotCount++;
                    gotAny = true;
                    // Ranking.rankName[t] and the label for the reached index are joined by a tab
                    // into one argument that fills both placeholders, and the text is queued as a
                    // get-ranking event window in type index order.
                    string text = Lib.LT("终于打进了<0>的\n<1>！", ((Ranking.rankName[t] + "\t") + rankLabels[gotRank[t]]));
                    this.ap_.subEvent.Add(EventWindow.createEventWindow(-1, EventWindow.EVENT_TYPE_GET_RANKING, text, "\n"));
                }
            }
            if (newCount != 0)
            {
                this.ap_.exeFixedEvent(AppData.EVENT_GET_AFTER_RANK_TALK);
            }
            // Each type's own rank-in event runs only when that type ranked in this call and
            // checkExeEvent allows it; these events start after the after-rank talk.
            if ((gotRank[Player.RANKING_TYPE_FISH] != -1) && this.ap_.checkExeEvent(AppData.EVENT_FISH_RANK_IN))
            {
                this.ap_.exeFixedEvent(AppData.EVENT_FISH_RANK_IN);
            }
            if ((gotRank[Player.RANKING_TYPE_POPULAR] != -1) && this.ap_.checkExeEvent(AppData.EVENT_POPLUR_RANK_IN))
            {
                this.ap_.exeFixedEvent(AppData.EVENT_POPLUR_RANK_IN);
            }
            if ((gotRank[Player.RANKING_TYPE_NATURE] != -1) && this.ap_.checkExeEvent(AppData.EVENT_NATUR_RANK_IN))
            {
                this.ap_.exeFixedEvent(AppData.EVENT_NATUR_RANK_IN);
            }
            // rankingShuffle is called on every call, including calls with no new rank, in which
            // case all three values are AppData.ERR_NUM.
            this.ap_.player.rankingShuffle(shuffle);
            return gotAny;
        }

        /// <summary>
        /// Returns true only when every command in scr is met. Each command's cleared flag starts
        /// false and is set only by the branch for its kind, so a command of any other kind keeps
        /// the ranking from clearing. An empty scr yields a count of zero equal to its length of
        /// zero, so it counts as met. The index argument is not read here.
        /// </summary>
        private bool checkRanking(int rankType, int[][] scr, int index)
        {
            bool[] cleared = new bool[scr.Length];
            for (int i = 0; i < scr.Length; i++)
            {
                int[] cmd = scr[i];
                // A rank command is met when the player already holds rank cmd[1] of the same
                // type, which lets one rank depend on an earlier one.
                if ((cmd[0] == appli.script.Ranking.COMMNAD_TYPE_RANK) && (this.ap_.player.getRankList[rankType][cmd[1]] == AppData.YES))
                {
                    cleared[i] = true;
                }
                if (cmd[0] == appli.script.Ranking.COMMNAD_TYPE_FISH)
                {
                    // A cmd[1] of -99 compares cmd[2] against the largest FISHING_MAX_SIZE across
                    // the whole picture book, starting from 0; any other cmd[1] is a picture book
                    // index checked on its own. For example, with sizes 30, 55 and 0 the maximum
                    // is 55, so a cmd[2] of 50 is met and 60 is not.
                    if (cmd[1] == -99)
                    {
                        int maxSize = 0;
                        for (int j = 0; j < this.ap_.player.fishPictureBook.Length; j++)
                        {
                            if (maxSize < this.ap_.player.fishPictureBook[j][Player.FISHING_MAX_SIZE])
                            {
                                maxSize = this.ap_.player.fishPictureBook[j][Player.FISHING_MAX_SIZE];
                            }
                        }
                        if (cmd[2] <= maxSize)
                        {
                            cleared[i] = true;
                        }
                    }
                    else if (cmd[2] <= this.ap_.player.fishPictureBook[cmd[1]][Player.FISHING_MAX_SIZE])
                    {
                        cleared[i] = true;
                    }
                }
                // A total command is met when the map's current sightseeing or nature parameter is
                // at least cmd[1].
                if ((cmd[0] == appli.script.Ranking.COMMNAD_TYPE_ALL_SIGHTSEEING) && (cmd[1] <= this.mapNowParam_[PARAM_SIGHTSEEING]))
                {
                    cleared[i] = true;
                }
                if ((cmd[0] == appli.script.Ranking.COMMNAD_TYPE_ALL_NATURE) && (cmd[1] <= this.mapNowParam_[PARAM_NATURE]))
                {
                    cleared[i] = true;
                }
                // A panel command collects every chip whose event type equals cmd[1]; a cmd[2] of
                // 0 tests defParamSightseeing against cmd[3], and any other value tests
                // defParamNature. One chip reaching the threshold is enough, and if no chip
                // matches, the command stays unmet.
                if (cmd[0] == appli.script.Ranking.COMMNAD_TYPE_PANEL)
                {
                    List<object> chips = new List<object>();
                    for (int y = 0; y < this.mapData.Length; y++)
                    {
                        for (int x = 0; x < this.mapData[y].Length; x++)
                        {
                            if (this.mapData[y][x].getEventType() == cmd[1])
                            {
                                chips.Add(this.mapData[y][x]);
                            }
                        }
                    }
                    for (int n = 0; n < chips.Count; n++)
                    {
                        MapChip2 chip = (MapChip2) chips[n];
                        if (cmd[2] == 0)
                        {
                            if (cmd[3] <= chip.defParamSightseeing)
                            {
                                cleared[i] = true;
                            }
                        }
                        else if (cmd[3] <= chip.defParamNature)
                        {
                            cleared[i] = true;
                        }
                    }
                }
            }
            // Counts the met commands and compares the count with the total, so a single unmet
            // entry makes the result false.
            int clearCount = 0;
            for (int l = 0; l < cleared.Length; l++)
            {
                if (cleared[l])
                {
                    clearCount++;
                }
            }
            return (cleared.Length == clearCount);
        }

        /// <summary>
        /// Marks service num as open, then queues two windows: a talk window naming the player and
        /// a fish taken from the office's first script entry, followed by the new-service event
        /// window. The first-open event runs afterwards only when checkExeEvent allows it.
        /// </summary>
        public void openServeicePro(int num)
        {
            this.ap_.player.openService[num] = AppData.YES;
            if (AppData.DEBUG_PRINT)
            {
                Console.WriteLine("open service num=" + num);
            }
            int[] script = this.ap_.officeList[num].script[0];
            // script[InfoOffice.COMMAND_NAME] is used as an index into defFishData; the player
            // name, the fish name and a fixed word are joined with tabs to fill the three
            // placeholders.
            string[] talk = new string[] { Lib.LT("使用<0>的<1>……发现了<2>", ((this.ap_.player.playerName + "\t") + this.ap_.defFishData[script[InfoOffice.COMMAND_NAME]].name) + "\t服务") };
            this.ap_.subEvent.Add(EventWindow.createTalkWindow(-1, -1, string.Empty, talk, "\n"));
            string text = Lib.LT("问讯处发现了新服务\n「<0>」。", this.ap_.officeList[num].name);
            EventWindow window = EventWindow.createEventWindow(-1, EventWindow.EVENT_TYPE_OPEN_SERVICE, text, "\n");
            // Panel type 0x15 is the default; once the custom office state set by readBonusScript
            // is 4 or higher, 0x30 is used instead.
            window.eventOpenPanelType = 0x15;
            if (4 <= this.ap_.player.stateList[Player.STATE_CUSTOM_OFFICE])
            {
                window.eventOpenPanelType = 0x30;
            }
            this.ap_.subEvent.Add(window);
            if (this.ap_.checkExeEvent(AppData.EVENT_FIRST_OPEN_SERVICE))
            {
                this.ap_.exeFixedEvent(AppData.EVENT_FIRST_OPEN_SERVICE);
            }
        }

        /// <summary>
        /// Marks dish num as open and announces it in the same two-step way as openServeicePro, but
        /// both the lodging label and the panel type depend on hotelType 0, 1 or 2. Any other
        /// hotelType leaves the label empty and the panel type as createEventWindow set it.
        /// </summary>
        public void openDishPro(int num)
        {
            this.ap_.player.openDish[num] = AppData.YES;
            // Only the hotel's first script entry is read, both for its kind and for the name it
            // points to.
            int[] script = this.ap_.hotelList[num].script[0];
            string text = string.Empty;
            if (this.ap_.hotelList[num].hotelType == 0)
            {
                text = AppData.STRTBL[AppData.STR_MINSYUKU];
            }
            if (this.ap_.hotelList[num].hotelType == 1)
            {
                text = AppData.STRTBL[AppData.STR_ONSENYADO];
            }
            if (this.ap_.hotelList[num].hotelType == 2)
            {
                text = AppData.STRTBL[AppData.STR_HOTEL];
            }
            // A fish script names a fish through the CHECK_EFFECT_TYPE slot, and a connect script
            // names a panel event through the same slot; a script of neither type queues no talk
            // window, only the event window below.
            if (script[appli.script.HotelList.CHECK_SCR_TYPE] == appli.script.HotelList.SCR_TYPE_FISH)
            {
                string name = this.ap_.defFishData[script[appli.script.HotelList.CHECK_EFFECT_TYPE]].name;
                string[] talk = new string[] { Lib.LT("使用<0>的<1>……发现了<2>", ((this.ap_.player.playerName + "\t") + name) + "\t料理") };
                this.ap_.subEvent.Add(EventWindow.createTalkWindow(-1, -1, string.Empty, talk, "\n"));
            }
            if (script[appli.script.HotelList.CHECK_SCR_TYPE] == appli.script.HotelList.SCR_TYPE_CONNECT)
            {
                string defName = this.ap_.panelEventList[script[appli.script.HotelList.CHECK_EFFECT_TYPE]].defName;
                // The connect text joins the lodging label and the panel event's defName, so with
                // an unknown hotelType the first placeholder is empty.
                string[] talk = new string[] { Lib.LT("<0>和<1>连接……#@发现了<2>", ((text + "\t") + defName) + "\t料理") };
                this.ap_.subEvent.Add(EventWindow.createTalkWindow(-1, -1, string.Empty, talk, "\n"));
            }
            string message = Lib.LT("<0>发现了新料理\n「<1>」。", ((text + "\t") + this.ap_.hotelList[num].name));
            EventWindow window = EventWindow.createEventWindow(-1, EventWindow.EVENT_TYPE_OPEN_DISH, message, "\n");
            if (this.ap_.hotelList[num].hotelType == 0)
            {
                window.eventOpenPanelType = 0x12;
            }
            if (this.ap_.hotelList[num].hotelType == 1)
            {
                window.eventOpenPanelType = 0x13;
            }
            if (this.ap_.hotelList[num].hotelType == 2)
            {
                window.eventOpenPanelType = 20;
            }
            this.ap_.subEvent.Add(window);
            if (this.ap_.checkExeEvent(AppData.EVENT_FIRST_OPNE_DISH))
            {
                this.ap_.exeFixedEvent(AppData.EVENT_FIRST_OPNE_DISH);
            }
        }

        /// <summary>
        /// Builds the reason line from the first find-script entry of tour num and queues it,
        /// together with the line announcing the new tour, as one two-line talk window under
        /// PRO_FIND_NEW_TOUR.
        /// </summary>
        public void openTourPro(int num)
        {
            string text = string.Empty;
            // Command 0 names a panel event: a param above 1 reports the level it reached, while a
            // param of 1 or less reports it as built.
            if (this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_COMMAND] == 0)
            {
                if (1 < this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_PARAM])
                {
                    text = Lib.LT("<0>的等级升到了<1>……", (this.ap_.panelEventList[this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_NAME]].defName + "\t") + this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_PARAM]);
                }
                else
                {
                    text = Lib.LT("<0>建成了……", this.ap_.panelEventList[this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_NAME]].defName);
                }
            }
            // Command 1 names a harvest type with the count gathered, and command 2 names a fish
            // with the number caught; any other command leaves the first line empty.
            if (this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_COMMAND] == 1)
            {
                text = Lib.LT("<0>的数量积攒到了<1>个……", PanelData.harvestNameList[this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_NAME]] + "\t" + this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_PARAM]);
            }
            if (this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_COMMAND] == 2)
            {
                text = Lib.LT("<0>钓到了<1>条……", (this.ap_.defFishData[this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_NAME]].name + "\t") + this.ap_.tourList[num].findScript[0][TourList.FIND_SCRIPT_PARAM]);
            }
            string[] talk = new string[] { text, Lib.LT("可以使用新的\n「<0>」了。", this.ap_.tourList[num].name) };
            this.ap_.subEvent.Add(EventWindow.createTalkWindow(PRO_FIND_NEW_TOUR, EventWindow.TALK_CHAR_HITUJI, string.Empty, talk, string.Empty));
        }

        /// <summary>
        /// Rebuilds the stay table from scratch: every slot of every cell is cleared to null while
        /// the arrays keep their current lengths, then each human with a stayPos_ is put back at
        /// its position under its paradeNum. Humans without a stayPos_ are left out.
        /// </summary>
        public void resetStayTable()
        {
            for (int i = 0; i < this.stayTable_.Length; i++)
            {
                for (int j = 0; j < this.stayTable_[i].Length; j++)
                {
                    for (int k = 0; k < this.stayTable_[i][j].Length; k++)
                    {
                        this.stayTable_[i][j][k] = null;
                    }
                }
            }
            for (int m = 0; m < this.humans_.Count; m++)
            {
                Human human = (Human) this.humans_[m];
                if (human.stayPos_ != null)
                {
                    this.setStayTable(human.stayPos_.x, human.stayPos_.y, human.paradeNum, human);
                }
            }
        }

        /// <summary>
        /// Stores human at slot index of cell (x, y), growing that cell's array to exactly index +
        /// 1 when it is too short; existing entries are copied over and the new slots are null.
        /// Negative x, y or index values are ignored without error. For example, a cell holding 2
        /// slots given index 4 becomes 5 slots, with slots 2 and 3 null.
        /// </summary>
        public void setStayTable(int x, int y, int index, Human human)
        {
            if (((x >= 0) && (y >= 0)) && (index >= 0))
            {
                if (this.stayTable_[y][x].Length <= index)
                {
                    Human[] humanArray = new Human[index + 1];
                    Array.Copy(this.stayTable_[y][x], 0, humanArray, 0, this.stayTable_[y][x].Length);
                    this.stayTable_[y][x] = humanArray;
                }
                this.stayTable_[y][x][index] = human;
            }
        }

        /// <summary>
        /// Uses the same growth rule, but replaces the slot only when it currently holds the same
        /// object as check, compared by reference. A freshly grown slot is null, so it is written
        /// only when check is also null; passing a null check therefore fills only empty slots.
        /// </summary>
        public void setStayTable(Human check, int x, int y, int index, Human human)
        {
            if (((x >= 0) && (y >= 0)) && (index >= 0))
            {
                if (this.stayTable_[y][x].Length <= index)
                {
                    Human[] humanArray = new Human[index + 1];
                    Array.Copy(this.stayTable_[y][x], 0, humanArray, 0, this.stayTable_[y][x].Length);
                    this.stayTable_[y][x] = humanArray;
                }
                if (object.ReferenceEquals(this.stayTable_[y][x][index], check))
                {
                    this.stayTable_[y][x][index] = human;
                }
            }
        }

        /// <summary>
        /// Grants the rewards of the title at getTitlefocus_: a steward window names the title
        /// first, then each bonus entry adds cards, work points, food or money and queues its own
        /// steward note, so the notes are queued in entry order. Entries of other kinds do nothing.
        /// </summary>
        public void titleBonus()
        {
            int[][] bonusScript = this.ap_.titleList[this.getTitlefocus_].bonusScript;
            this.addStewardWindow(Lib.LT("获得了「<0>」", this.ap_.titleList[this.getTitlefocus_].name), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
            for (int i = 0; i < bonusScript.Length; i++)
            {
                int[] bonus = bonusScript[i];
                if (bonus[0] == appli.script.TitleList.BONUS_SCR_CARD)
                {
                    int cardNum = bonus[1];
                    int addValue = bonus[2];
                    this.ap_.player.addCard(cardNum, addValue);
                    this.addStewardWindow(Lib.LT("<0>获赠了<1>张", (this.ap_.cardList[bonus[1]].name + "\t") + bonus[2]), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                }
                if (bonus[0] == appli.script.TitleList.BONUS_SCR_WORK)
                {
                    this.ap_.player.addWorkPoint(bonus[1]);
                    // Work, food and money grants are also added to the income column of
                    // moneyTableAdd under their own table row, alongside the player totals.
                    this.ap_.player.moneyTableAdd[Player.TABLE_WORK_POINT][Player.TABLE_MONEY_IN] += bonus[1];
                    this.addStewardWindow(Lib.LT("<0>获赠了<1>个", "材料\t" + bonus[1]), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                }
                if (bonus[0] == appli.script.TitleList.BONUS_SCR_FOOD)
                {
                    this.ap_.player.moneyTableAdd[Player.TABLE_FOOD][Player.TABLE_MONEY_IN] += bonus[1];
                    this.ap_.player.addFood(bonus[1]);
                    this.addStewardWindow(Lib.LT("<0>获赠了<1>个", "鱼饵\t" + bonus[1]), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                }
                if (bonus[0] == appli.script.TitleList.BONUS_SCR_MONEY)
                {
                    this.ap_.player.addMoney(bonus[1]);
                    this.ap_.player.moneyTableAdd[Player.TABLE_AOTHR][Player.TABLE_MONEY_IN] += bonus[1];
                    // The money amount is formatted by currency before it fills the placeholder.
                    this.addStewardWindow(Lib.LT("获赠了<0>金的奖金", currency(bonus[1])), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
                }
            }
        }
    }
}
