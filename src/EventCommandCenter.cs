/*
 * Static hooks for game events; a killed player is passed on to GamePlayerEventManager's shared
 * instance.
 */
using System;

public static class EventCommandCenter {

    public static void Event_KilledGamePlayer(GamePlayer gPlayer) {
        GamePlayerEventManager.Instance.gamePlayerDied(gPlayer);
    }

    public static void Event_ClearedStage(String stageID) {

    }

    public static void Event_CollectedNewGameItem(GameItem gItem) {

    }
}
