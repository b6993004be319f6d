-- SelviBex server database (PostgreSQL): the tables the library reads and writes, the four roles of
-- SystemRole, the configuration the program reads and one function for each procedure it calls.
-- Names are unquoted, so PostgreSQL keeps them in lower case; SelviBexDataContext maps them by name.

create table Users (
    UserName varchar(128) primary key,
    Sid int not null default 0,
    ShowSid boolean not null default false,
    CreateDate timestamp not null default localtimestamp,
    ExpiredDate timestamp not null default localtimestamp,
    LastActiveDate timestamp not null default localtimestamp,
    PayDate timestamp,
    Referee varchar(128),
    IsRead boolean not null default true,
    SysMsg text,
    UserMsg text,
    Comment text,
    RefRate numeric(9, 4) not null default 0,
    PayRef int not null default 0,
    SystemId varchar(128),      -- the computer holding the account, null when released
    ComputerName varchar(128)
);

create table Roles (
    RoleName varchar(128) primary key,
    Description text
);

create table UsersInRoles (
    UserName varchar(128) not null references Users on delete cascade,
    RoleName varchar(128) not null references Roles on delete cascade,
    primary key (UserName, RoleName)
);

create table Configs (
    Id varchar(64) primary key,
    Value text
);

create table Templates (
    TemplateId uuid primary key,
    Name varchar(256),
    Description text,
    Contents xml,
    UserName varchar(128) not null references Users on delete cascade,
    ShareLevel smallint not null default 0,
    Grade int not null default 0,
    CreateDate timestamp,
    LastModifiedDate timestamp
);

create table LinkTemplates (
    TemplateId uuid not null references Templates on delete cascade,
    UserName varchar(128) not null references Users on delete cascade,
    OwnerName varchar(128) not null,
    Contents xml,
    CreateDate timestamp,
    LastModifiedDate timestamp,
    primary key (TemplateId, UserName)
);

insert into Roles (RoleName, Description) values
    ('Administrator', 'Manages users, roles and configuration'),
    ('Server', 'Keeps templates on the server and shares them'),
    ('Local', 'Keeps templates on the local computer'),
    ('Trial', 'Trial user');

insert into Configs (Id, Value) values
    ('LastVersion', '1.0.0.0'),
    ('Price', '299'),
    ('Discount', '20'),
    ('CreditCard', 'http://127.0.0.1/pay/creditcard'),
    ('Paypal', 'pay@example.com'),
    ('RegNow', 'http://127.0.0.1/pay/regnow'),
    ('Contact', 'support@example.com'),
    ('Rewards', '10');

-- Sign-in: a new name becomes a Trial user; an account held by another computer that was active
-- within 1.5 hours comes back Locked, naming the holder; otherwise this computer takes it.
create function LogSys(p_user varchar, p_systemid varchar, p_computername varchar)
returns table (Sid int, ShowSid boolean, Referee varchar, RefRate numeric, Locked boolean,
               SystemId varchar, ComputerName varchar) language plpgsql as $$
#variable_conflict use_column
declare u Users;
begin
    select * into u from Users where UserName = p_user for update;
    if not found then
        insert into Users (UserName, Sid, SystemId, ComputerName)
        values (p_user, (select coalesce(max(Sid), 0) + 1 from Users), p_systemid, p_computername)
        returning * into u;
        insert into UsersInRoles (UserName, RoleName) values (p_user, 'Trial'), (p_user, 'Server');
    elsif u.SystemId <> p_systemid and u.LastActiveDate > localtimestamp - interval '1.5 hours' then
        return query select u.Sid, u.ShowSid, u.Referee, u.RefRate, true, u.SystemId, u.ComputerName;
        return;
    else
        update Users set SystemId = p_systemid, ComputerName = p_computername, LastActiveDate = localtimestamp
        where UserName = p_user returning * into u;
    end if;
    return query select u.Sid, u.ShowSid, u.Referee, u.RefRate, false, u.SystemId, u.ComputerName;
end $$;

create function LogOffSys(p_user varchar) returns int language plpgsql as $$
begin
    update Users set SystemId = null, ComputerName = null where UserName = p_user;
    return 0;
end $$;

create function IsFormalUser(p_user varchar) returns table (Ret smallint) language plpgsql as $$
begin
    return query select case when exists (select 1 from Users u where u.UserName = p_user)
        and not exists (select 1 from UsersInRoles r where r.UserName = p_user and r.RoleName = 'Trial')
        then 1::smallint else 0::smallint end;
end $$;

create function GetMyTemplate(p_id uuid, p_user varchar)
returns table (TemplateId uuid, Name varchar, Description text, Contents xml, UserName varchar, Sid int,
               ShowSid boolean, ShareLevel smallint, Grade int, CreateDate timestamp, LastModifiedDate timestamp)
language plpgsql as $$
begin
    return query select t.TemplateId, t.Name, t.Description, t.Contents, t.UserName, u.Sid, u.ShowSid,
        t.ShareLevel, t.Grade, t.CreateDate, t.LastModifiedDate
    from Templates t join Users u on u.UserName = t.UserName
    where t.UserName = p_user and (p_id is null or t.TemplateId = p_id)
    order by t.CreateDate, t.Name;
end $$;

create function GetMyLinkTemplate(p_id uuid, p_user varchar)
returns table (TemplateId uuid, Name varchar, Description text, Contents xml, UserName varchar,
               OwnerName varchar, OwnerSid int, OwnerShowSid boolean, ShareLevel smallint, Grade int,
               CreateDate timestamp, LastModifiedDate timestamp)
language plpgsql as $$
begin
    return query select l.TemplateId, t.Name, t.Description, l.Contents, l.UserName, l.OwnerName, o.Sid,
        o.ShowSid, t.ShareLevel, t.Grade, l.CreateDate, l.LastModifiedDate
    from LinkTemplates l join Templates t on t.TemplateId = l.TemplateId
        join Users o on o.UserName = t.UserName
    where l.UserName = p_user and (p_id is null or l.TemplateId = p_id)
    order by l.CreateDate, t.Name;
end $$;

create function DeleteTemplate(p_id uuid, p_user varchar) returns int language plpgsql as $$
begin
    delete from Templates where TemplateId = p_id and UserName = p_user;
    return 0;
end $$;

create function DeleteLinkTemplate(p_id uuid, p_owner varchar, p_user varchar) returns int language plpgsql as $$
begin
    delete from LinkTemplates where TemplateId = p_id and OwnerName = p_owner and UserName = p_user;
    return 0;
end $$;

-- Page p_pageindex (1-based) of the other users' shared templates, newest first.
create function GetShareTemplate(p_user varchar, p_pagesize int, p_pageindex int)
returns table (TemplateId uuid, Name varchar, Description text, Contents xml, UserName varchar, Sid int,
               ShowSid boolean, ShareLevel smallint, Grade int, CreateDate timestamp, LastModifiedDate timestamp)
language plpgsql as $$
begin
    return query select t.TemplateId, t.Name, t.Description, t.Contents, t.UserName, u.Sid, u.ShowSid,
        t.ShareLevel, t.Grade, t.CreateDate, t.LastModifiedDate
    from Templates t join Users u on u.UserName = t.UserName
    where t.UserName <> p_user and t.ShareLevel <> 0
    order by t.LastModifiedDate desc, t.TemplateId
    limit p_pagesize offset p_pagesize * (p_pageindex - 1);
end $$;

create function GetShareTemplatePages(p_user varchar, p_pagesize int) returns table (RowCount int)
language plpgsql as $$
begin
    return query select count(*)::int from Templates t where t.UserName <> p_user and t.ShareLevel <> 0;
end $$;

create function GetMyPupil(p_user varchar)
returns table (UserName varchar, Sid int, ShowSid boolean, RoleName text, PayRef int) language plpgsql as $$
begin
    return query select u.UserName, u.Sid, u.ShowSid,
        (select string_agg(r.RoleName, ',' order by r.RoleName) from UsersInRoles r where r.UserName = u.UserName),
        u.PayRef
    from Users u where u.Referee = p_user order by u.UserName;
end $$;

create function GetUserInfo()
returns table (UserName varchar, Sid int, ShowSid boolean, CreateDate timestamp, ExpiredDate timestamp,
               LastActiveDate timestamp, Referee varchar, IsRead boolean, SysMsg text, UserMsg text,
               Comment text, RoleName text, RefRate numeric, PayDate timestamp, PayRef int)
language plpgsql as $$
begin
    return query select u.UserName, u.Sid, u.ShowSid, u.CreateDate, u.ExpiredDate, u.LastActiveDate,
        u.Referee, u.IsRead, u.SysMsg, u.UserMsg, u.Comment,
        (select string_agg(r.RoleName, ',' order by r.RoleName) from UsersInRoles r where r.UserName = u.UserName),
        u.RefRate, u.PayDate, u.PayRef
    from Users u order by u.LastActiveDate desc, u.UserName;
end $$;

-- The referee is a sign-in name or a Sid; RetType is '0' plus a message when set, else '1' plus the reason.
create function SetReferee(p_user varchar, p_referee varchar) returns table (RetType text) language plpgsql as $$
declare r varchar;
begin
    select u.UserName into r from Users u where u.UserName = p_referee or u.Sid::text = p_referee
    order by u.UserName = p_referee desc limit 1;
    if r is null then
        return query select '1No user has the name or Sid ' || p_referee || '.';
    elsif r = p_user then
        return query select '1Referee can not be yourself.'::text;
    else
        update Users set Referee = r where UserName = p_user;
        return query select '0Referee set to ' || r || '.';
    end if;
end $$;
