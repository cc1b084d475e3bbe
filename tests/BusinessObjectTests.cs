/*
 * Checks the Transaction and CCustomer objects on their own, with no store. TransType is worked
 * out from TransAmount whatever is assigned to it, and a CCustomer can be held as a Person that
 * carries its transaction lists.
 */
using System.Collections.Generic;
using Assignment10.OB;
using Xunit;

public class BusinessObjectTests
{
    [Fact]
    public void TransactionTypeFollowsTheAmountNotTheValueAssigned()
    {
        Transaction deposit = new Transaction { TransAmount = 250 };
        deposit.TransType = "Withdrawal";
        Transaction withdrawal = new Transaction { TransAmount = -40 };
        withdrawal.TransType = "Deposit";
        Transaction zero = new Transaction { TransAmount = 0 };
        zero.TransType = "Deposit";

        Assert.Equal("Deposit", deposit.TransType);
        Assert.Equal("Withdrawal", withdrawal.TransType);
        // Zero counts as a withdrawal; only an amount above zero reads back as Deposit.
        Assert.Equal("Withdrawal", zero.TransType);
    }

    [Fact]
    public void CustomerIsAPersonHoldingItsTransactionLists()
    {
        Transaction deposit = new Transaction { TransID = 1, TransAmount = 250 };
        deposit.TransType = null;
        Person customer = new CCustomer
        {
            ID = 1,
            DepositList = new List<Transaction> { deposit },
            TransactionList = new List<Transaction> { deposit },
        };

        CCustomer asCustomer = Assert.IsType<CCustomer>(customer);
        Assert.Equal("Deposit", Assert.Single(asCustomer.DepositList).TransType);
        Assert.Same(deposit, Assert.Single(asCustomer.TransactionList));
        // Lists not set in the initializer stay null, because nothing creates them.
        Assert.Null(asCustomer.WithdrawalList);
    }
}
