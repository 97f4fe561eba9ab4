/*
 * Holds profile details: birth date, city, Sex, Statys and PriveteBirth.
 */
using System;

namespace Social
{
	public  class MainInfo
	{
		public DateTime Birth;
		public string City;
		public Sex Sex;
		public VKStatus Statys;
		public PrivateBirth PriveteBirth;
	}
}
