/*
 * Eleven item types numbered implicitly 1 to 11; inserting a member shifts every later value.
 */
namespace Zentenix.StudyAbroad
{
    public enum ItemType
    {
        Skill = 1,
        SlotExtension,
        Abroad,
        AbroadSpecial,
        VipSupportRoom,
        CleanSupportRoom,
        ScoutTicket,
        SkillBoad,
        ContractTicket,
        Keyword,
        TeamColorTicket,
    }
}
