/*
 * Records one freeze entry for a user: cause text, date, frozen deposit and frozen score,
 * alongside price and score values, stored as plain properties.
 */
using System;

namespace BrineRio.Entity
{
	public class FrozenLog
	{
		private string causationField;
		private System.DateTime dateField;
		private decimal frozenDepositField;
		private int frozenScoreField;
		private int idField;
		private decimal priceField;
		private int scoreField;
		private string userNameField;

		/// <summary>
		/// Date defaults to DateTime.MinValue when this constructor is used.
		/// </summary>
		public FrozenLog()
		{
		}

		/// <summary>
		/// Money values (frozenDeposit, price) are decimal and score values (frozenScore, score)
		/// are int, so the compiler keeps the two groups apart but not the members within each
		/// group.
		/// </summary>
		public FrozenLog(string causation, System.DateTime date, decimal frozenDeposit, int frozenScore, int id, decimal price, int score, string userName)
		{
			this.causationField = causation;
			this.dateField = date;
			this.frozenDepositField = frozenDeposit;
			this.frozenScoreField = frozenScore;
			this.idField = id;
			this.priceField = price;
			this.scoreField = score;
			this.userNameField = userName;
		}

		public string Causation { 
			get { return this.causationField; } 
			set { this.causationField = value; }
		}
		
		public System.DateTime Date { 
			get { return this.dateField; } 
			set { this.dateField = value; }
		}
		
		/// <summary>
		/// No relation to Price or FrozenScore is enforced; each property is set independently.
		/// </summary>
		public decimal FrozenDeposit { 
			get { return this.frozenDepositField; } 
			set { this.frozenDepositField = value; }
		}
		
		public int FrozenScore { 
			get { return this.frozenScoreField; } 
			set { this.frozenScoreField = value; }
		}
		
		public int Id { 
			get { return this.idField; } 
			set { this.idField = value; }
		}
		
		public decimal Price { 
			get { return this.priceField; } 
			set { this.priceField = value; }
		}
		
		public int Score { 
			get { return this.scoreField; } 
			set { this.scoreField = value; }
		}
		
		public string UserName { 
			get { return this.userNameField; } 
			set { this.userNameField = value; }
		}
	}
}
