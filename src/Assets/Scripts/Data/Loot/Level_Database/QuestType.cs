/*
 * Quest kinds numbered from 1: Story 1, Mini 2, Bounty 3.
 */
namespace LevelData
{
    public enum QuestType
    {
        Story = 1,
        Mini,
        Bounty
    }
}
