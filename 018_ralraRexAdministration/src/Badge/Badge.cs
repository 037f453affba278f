/*
 * One badge's data, bound as a list into the badge report; TemplateCode is the name under which
 * the stored layout is saved and looked up.
 */
namespace ralraRex.Administration.Badge
{
	/// <summary>
	/// Класс для печати бейджей
	/// НАЧАЛО ВНИМАНИЕ НАЧАЛО
	/// Если ты поменял хоть одно свойство или имя класса, то не забудь откорректировать и шаблон бейджа
	/// КОНЕЦ ВНИМАНИЕ КОНЕЦ
	/// </summary>
	public class Badge
	{
		public static readonly string TemplateCode = "USER_BADGE";
		public byte[] ШтрихКод { get; set; }
		public string ПолноеИмя { get; set; }
		public string Должность { get; set; }
	}
}
