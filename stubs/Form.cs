// Stand-in for the framework's forms (bririlin.unity.form, bririlin.unity.ui): one stack of forms,
// drawn bottom up on one screen.
namespace bririlin.unity.form{
	using System.Collections.Generic;
	using bririlin.unity.graph;

public class FormBase
{
	int id_;

	public FormBase(int id)
	{
		id_ = id;
	}

	public int GetId()
	{
		return id_;
	}

	public virtual void Update()
	{
	}

	public virtual void Draw(Graphics g)
	{
	}
}

public class FormManager
{
	static FormManager instance_ = new FormManager();
	List<FormBase> forms_ = new List<FormBase>();
	FormBase current_;
	public Graphics screen_ = new Graphics();

	public static FormManager GetInstance()
	{
		return instance_;
	}

	// The form goes just above parent, so forms pushed one after another from the same parent show
	// in the order pushed.
	public bool Push(FormBase parent, FormBase form)
	{
		forms_.Insert(forms_.IndexOf(parent) + 1, form);
		return true;
	}

	public void Pop(FormBase form)
	{
		forms_.Remove(form);
	}

	public FormBase GetCurrentForm()
	{
		return current_ != null ? current_ : GetForm(0);
	}

	public FormBase GetTopForm()
	{
		return GetForm(forms_.Count - 1);
	}

	public int GetFormsNum()
	{
		return forms_.Count;
	}

	public FormBase GetForm(int index)
	{
		return index >= 0 && index < forms_.Count ? forms_[index] : null;
	}

	public void Update()
	{
		current_ = GetTopForm();
		if (current_ != null)
		{
			current_.Update();
		}
		current_ = null;
	}

	public void DrawAllForms()
	{
		screen_.Clear();
		for (int i = 0; i < forms_.Count; i++)
		{
			forms_[i].Draw(screen_);
		}
	}
}
}

namespace bririlin.unity.ui{
	using System;
	using bririlin.unity.form;
	using bririlin.unity.graph;

public class Dialog : FormBase
{
	String title_;
	String text_;

	public Dialog(int type, String title) : base(type)
	{
		title_ = title;
	}

	public void SetText(String text)
	{
		text_ = text;
	}

	public void Show()
	{
		FormManager fm = FormManager.GetInstance();
		fm.Push(fm.GetCurrentForm(), this);
	}

	public override void Draw(Graphics g)
	{
		g.DrawString(title_, 8, 8);
		g.DrawString(text_, 8, 24);
	}
}
}
