/*
 * Declares interfaces for receiving game events and showing tips.
 */
using System;

public interface EventHandler
{
    void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2);
}

public interface TipsHandler
{
    void F_ShowTip(string Parameter = "");
}
